/*
 * Holds inspector-serialized arrays that pair UIAtlas and UIFont references with name strings,
 * plus a disableInEditor flag that defaults to true.
 */
using UnityEngine;

public class AtlasBugFixer : MonoBehaviour {

    [System.Serializable]
    public class AtlasRef
    {
        public UIAtlas ReferenceAtlas;
        public string AtlasName;
    }

    [System.Serializable]
    public class FontRef
    {
        public UIFont ReferenceFont;
        public string FontName;
    }

    public AtlasRef[] atlases;
    public FontRef[] fontes;

    public bool disableInEditor = true;

    void Awake()
    {

    }
}
