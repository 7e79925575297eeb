/*
 * Plain serializable data holder pairing a string-to-string settings map with a country string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ModelConfig
{
    public Dictionary<string,string> config;
    public string country;
}
