using System;
using UnityEngine;

#pragma warning disable 649

/// <summary>
/// Utility class adapting Unity's built in 'Object' asset type for use in the Project/Settings window.
/// </summary>
public class Readme : ScriptableObject
{
    public Texture2D icon;
    public string title;
    public Section[] sections;
    public bool loadedLayout;

    [Serializable]
    public class Section
    {
        public string heading;
        public string text;
        public string linkText;
        public string url;
    }
}
