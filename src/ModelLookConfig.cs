using System;
using UnityEngine;

/// <summary>
/// The look of one part of a player model (hair, face, shirt …): which mesh, which texture, and
/// the texture's two tint colours. In the data a look is written as
/// "mesh[:texture[:firstColour[:secondColour]]]", colours as RRGGBB.
/// </summary>
[Serializable]
public class ModelLookConfig
{
    public string meshName;
    public string textureName;
    public LookColor firstTexColor;
    public LookColor secondTexColor;

    public ModelLookConfig(string meshName, string textureName, LookColor firstTexColor, LookColor secondTexColor)
    {
        this.meshName = meshName;
        this.textureName = textureName;
        this.firstTexColor = firstTexColor;
        this.secondTexColor = secondTexColor;
    }

    public override string ToString()
    {
        return meshName + ":" + textureName + ":" + firstTexColor.hex + ":" + secondTexColor.hex;
    }
}

/// <summary>
/// A tint colour kept as its RRGGBB text.
/// </summary>
[Serializable]
public class LookColor
{
    public string hex;

    public LookColor(string hex)
    {
        this.hex = hex;
    }

    public Color GetColor()
    {
        int value = Convert.ToInt32(hex, 16);
        return new Color32((byte)((value >> 16) & 0xFF), (byte)((value >> 8) & 0xFF), (byte)(value & 0xFF), 255);
    }
}

/// <summary>
/// The parts of a player model, the keys of a player's look dictionary.
/// </summary>
public static class ModelKeyNames
{
    public const string Hair = "Hair";
    public const string Face = "Face";
    public const string Beard = "Beard";
    public const string Eyebrows = "Eyebrows";
    public const string Eyes = "Eyes";
    public const string Body = "Body";
    public const string Tshirt = "Tshirt";
    public const string Lower = "Lower";
    public const string Cap = "Cap";
    public const string Sunglasses = "Sunglasses";
    public const string Helmet = "Helmet";
    public const string Legpads = "Legpads";

    public static readonly string[] all = { Hair, Face, Beard, Eyebrows, Eyes, Body, Tshirt, Lower, Cap, Sunglasses, Helmet, Legpads };
}

public static class ModelLookConfigExtension
{
    /// <summary>
    /// Reads a look written as "mesh[:texture[:firstColour[:secondColour]]]". A missing texture is
    /// the mesh's name and a missing colour is white. A null string throws NullReferenceException,
    /// which AllPlayerData reports as missing look data.
    /// </summary>
    public static ModelLookConfig Convert2ModelLookConfig(this string look)
    {
        string[] parts = look.Split(':');
        string mesh = parts[0];
        string texture = parts.Length > 1 && parts[1].Length > 0 ? parts[1] : mesh;
        string first = parts.Length > 2 && parts[2].Length > 0 ? parts[2] : "FFFFFF";
        string second = parts.Length > 3 && parts[3].Length > 0 ? parts[3] : "FFFFFF";
        return new ModelLookConfig(mesh, texture, new LookColor(first), new LookColor(second));
    }
}
