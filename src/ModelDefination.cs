using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A built player model: for each part of the look, the mesh and texture that
/// ModelCustomizationHandler loaded and the part's tint. AllModelDefinations clones one per
/// player and caches it by key name.
/// </summary>
public class ModelDefination : MonoBehaviour
{
    public Dictionary<string, Mesh> partMeshes = new Dictionary<string, Mesh>();
    public Dictionary<string, Texture2D> partTextures = new Dictionary<string, Texture2D>();
    public Dictionary<string, Color> partColors = new Dictionary<string, Color>();
    public Dictionary<string, Color> partSecondColors = new Dictionary<string, Color>();
    /// <summary>
    /// Set for the second model of a pair (key names ending in "1").
    /// </summary>
    public bool isSecondModel;

    public void createModelDefinitionFromConfig(Dictionary<string, ModelLookConfig> lookConfig, bool isSecondModel)
    {
        this.isSecondModel = isSecondModel;
        // New tables, so a clone never shares its parts with the definition it was made from.
        partMeshes = new Dictionary<string, Mesh>();
        partTextures = new Dictionary<string, Texture2D>();
        partColors = new Dictionary<string, Color>();
        partSecondColors = new Dictionary<string, Color>();
        foreach (KeyValuePair<string, ModelLookConfig> part in lookConfig)
        {
            partMeshes[part.Key] = ModelCustomizationHandler.instance.getMesh(part.Value.meshName);
            partTextures[part.Key] = ModelCustomizationHandler.instance.getTexture(part.Value.textureName);
            partColors[part.Key] = part.Value.firstTexColor.GetColor();
            partSecondColors[part.Key] = part.Value.secondTexColor.GetColor();
        }
    }
}

/// <summary>
/// Model definitions by key name, in a form the engine can keep on a component.
/// </summary>
[Serializable]
public class StringModelDefinitionDictionary : Dictionary<string, ModelDefination>
{
}
