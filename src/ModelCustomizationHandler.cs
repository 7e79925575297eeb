using System.Collections.Generic;
using MEC;
using UnityEngine;

/// <summary>
/// Loads the meshes and textures that the players' looks name, once the player data has been read,
/// and hands them out by name. AllModelDefinations waits for _loadAllMeshesHandler before it
/// builds any model.
/// </summary>
public class ModelCustomizationHandler : MonoBehaviour
{
    public static ModelCustomizationHandler instance;

    public CoroutineHandle _loadAllMeshesHandler;

    /// <summary>
    /// The Resources folders the parts are loaded from.
    /// </summary>
    public string meshFolder = "PlayerModels/Meshes/";
    public string textureFolder = "PlayerModels/Textures/";

    public Dictionary<string, Mesh> meshes = new Dictionary<string, Mesh>();
    public Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        _loadAllMeshesHandler = Timing.RunCoroutine(_loadAllMeshes());
    }

    /// <summary>
    /// Waits for the player data, then loads every mesh and texture the looks name, a few a frame.
    /// </summary>
    IEnumerator<float> _loadAllMeshes()
    {
        while (!ServerDataConfigPlayers.TransactionComplete)
        {
            yield return Timing.WaitForOneFrame;
        }
        int loadedThisFrame = 0;
        foreach (ServerDataConfigPlayers.Result result in ServerDataConfigPlayers.RootObject.results)
        {
            foreach (string look in new[] { result.hair, result.face, result.beard, result.eyebrows, result.eyes, result.body, result.tshirt, result.lower, result.cap, result.sunglasses, result.helmet, result.legpads })
            {
                if (look == null) continue;
                ModelLookConfig config = look.Convert2ModelLookConfig();
                getMesh(config.meshName);
                getTexture(config.textureName);
                if (++loadedThisFrame >= 50)
                {
                    loadedThisFrame = 0;
                    yield return Timing.WaitForOneFrame;
                }
            }
        }
        MyDebug._log("ModelCustomizationHandler: loaded meshes ", meshes.Count);
    }

    public Mesh getMesh(string meshName)
    {
        Mesh mesh;
        if (!meshes.TryGetValue(meshName, out mesh))
        {
            mesh = Resources.Load<Mesh>(meshFolder + meshName);
            meshes[meshName] = mesh;
        }
        return mesh;
    }

    public Texture2D getTexture(string textureName)
    {
        Texture2D texture;
        if (!textures.TryGetValue(textureName, out texture))
        {
            texture = Resources.Load<Texture2D>(textureFolder + textureName);
            textures[textureName] = texture;
        }
        return texture;
    }
}
