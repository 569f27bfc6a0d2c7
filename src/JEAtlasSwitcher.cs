/*
 * Points each listed atlas at its replacement, either right away on Awake or later, when the
 * static call runs the most recently awakened registered switcher just before a level switch.
 */
using UnityEngine;

public class JEAtlasSwitcher : MonoBehaviour {
    public AtlasRef[] atlasChanges;

    public bool runBeforeLevelLoad;
    

    [System.Serializable]
    public class AtlasRef {
        public UIAtlas CurrentAtlas;
        public UIAtlas ReplacementAtlas;
    }

    static JEAtlasSwitcher switcher = null;

    void Awake() {
        if(runBeforeLevelLoad) {
            switcher = this;
        }
        else {
            Run();
        }
    }

    public static void RunBeforeLevelSwitch() {
        if(switcher != null) {
            switcher.Run();
        }

        // Cleared even when nothing was registered, so each registration runs at most once.
        switcher = null;
    }

    public void Run() {
        foreach(AtlasRef atlasRef in atlasChanges) {
            atlasRef.CurrentAtlas.replacement = atlasRef.ReplacementAtlas;
        }
    }
}
