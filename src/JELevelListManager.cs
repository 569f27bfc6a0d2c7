/*
 * Registers itself in Awake as GlobalStatistics.levelList and holds the ordered main and extra
 * level entries. It finds a level's entry or its successor by name, and converts every level's
 * stored progress to and from a byte buffer. Serialization reads progress through new JELevelData
 * instances, which load from storage. Deserialization writes it back through WriteData, so the
 * buffer and the per-level keys stay in step.
 */
using Assets.Scripts.System.Level;
using Assets.Scripts.System.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class JELevelListManager : MonoBehaviour {
    public List<JELevelData.JELevelRelationData> levelRelations = new List<JELevelData.JELevelRelationData>();
    public List<JELevelData.JELevelRelationData> extraLevels = new List<JELevelData.JELevelRelationData>();

    /// <summary>
    /// Writes from startPos and returns the position after the last value, so callers can chain
    /// further data into the same buffer.
    /// </summary>
    public int SerializeAllLevels(byte[] data, int startPos) {

        // Layout: the main count, then for each level completed, stars, best score and best time,
        // then the same for extra levels. Records carry no name, so on load they are matched to
        // levels by list position.
        startPos = JEDataSerialization.Serialize(data, startPos, GlobalStatistics.levelList.levelRelations.Count);


        for (int i = 0; i < GlobalStatistics.levelList.levelRelations.Count; i++) {


            JELevelData levelItem = new JELevelData(GlobalStatistics.levelList.levelRelations[i].levelName);

            startPos = JEDataSerialization.Serialize(data, startPos, levelItem.LevelCompleted);
            startPos = JEDataSerialization.Serialize(data, startPos, levelItem.starsAchieved);
            startPos = JEDataSerialization.Serialize(data, startPos, levelItem.bestHighScore);
            startPos = JEDataSerialization.Serialize(data, startPos, (int)levelItem.bestCompletionTime);


        }

        startPos = JEDataSerialization.Serialize(data, startPos, GlobalStatistics.levelList.extraLevels.Count);


        for (int i = 0; i < GlobalStatistics.levelList.extraLevels.Count; i++) {
            JELevelData levelItem = new JELevelData(GlobalStatistics.levelList.extraLevels[i].levelName);

            startPos = JEDataSerialization.Serialize(data, startPos, levelItem.LevelCompleted);
            startPos = JEDataSerialization.Serialize(data, startPos, levelItem.starsAchieved);
            startPos = JEDataSerialization.Serialize(data, startPos, levelItem.bestHighScore);
            startPos = JEDataSerialization.Serialize(data, startPos, (int)levelItem.bestCompletionTime);


        }

        return startPos;
    }


    public int DeSerializeAllLevels(byte[] data, int startPos) {
        int nbrOfLevels = JEDataSerialization.DeserializeInt(data, ref startPos);


        // Every record is read even when the local list is shorter, which keeps the position
        // aligned for the extra-level section; only records with a matching index are stored.
        for (int i = 0; i < nbrOfLevels; i++) {

            bool completed = JEDataSerialization.DeserializeBool(data, ref startPos);
            int starsAchieved = JEDataSerialization.DeserializeInt(data, ref startPos);
            int bestHighScore = JEDataSerialization.DeserializeInt(data, ref startPos);
            int bestCompletionTime = JEDataSerialization.DeserializeInt(data, ref startPos);

            if (GlobalStatistics.levelList.levelRelations.Count > i) {
                JELevelData levelItem = new JELevelData(GlobalStatistics.levelList.levelRelations[i].levelName);
                // WriteData also resets _loadedStars, so these imported stars do not count as
                // newly earned later.
                levelItem.WriteData(starsAchieved, bestHighScore, completed, bestCompletionTime);
            }

        }
        nbrOfLevels = JEDataSerialization.DeserializeInt(data, ref startPos);

        for (int i = 0; i < nbrOfLevels; i++) {

            bool completed = JEDataSerialization.DeserializeBool(data, ref startPos);
            int starsAchieved = JEDataSerialization.DeserializeInt(data, ref startPos);
            int bestHighScore = JEDataSerialization.DeserializeInt(data, ref startPos);
            int bestCompletionTime = JEDataSerialization.DeserializeInt(data, ref startPos);
            if (GlobalStatistics.levelList.extraLevels.Count > i) {
                JELevelData levelItem = new JELevelData(GlobalStatistics.levelList.extraLevels[i].levelName);
                levelItem.WriteData(starsAchieved, bestHighScore, completed, bestCompletionTime);
            }

        }

        return startPos;

    }
    /// <summary>
    /// Returns the first entry whose name contains currentLevelName and whose nextLevelNbr indexes
    /// levelRelations; entries with an out-of-range index are skipped and the search goes on.
    /// Because matching is by substring, a short name such as L01 matches any level name containing
    /// it, and list order decides. Extra levels are never returned as a successor.
    /// </summary>
    public JELevelData.JELevelRelationData GetNextLevel(string currentLevelName) {

        foreach (JELevelData.JELevelRelationData level in levelRelations) {
            if (level.levelName.Contains(currentLevelName))
                if (level.nextLevelNbr >= 0 && level.nextLevelNbr < levelRelations.Count)
                    return levelRelations[level.nextLevelNbr];

        }
        Debug.Log("No level found to move to! Looking for " + currentLevelName);

        return null;

    }

    /// <summary>
    /// Searches main levels before extras with the same substring match, and returns null after
    /// logging when nothing matches.
    /// </summary>
    public JELevelData.JELevelRelationData GetCurrentLevel(string currentLevelName) {

        foreach (JELevelData.JELevelRelationData level in levelRelations) {

            if (level.levelName.Contains(currentLevelName))
                return level;

        }

        foreach (JELevelData.JELevelRelationData level in extraLevels) {

            if (level.levelName.Contains(currentLevelName))
                return level;

        }


        Debug.Log("No level found to move to! Looking for " + currentLevelName);

        return null;

    }
    void Awake() {

        GlobalStatistics.levelList = this;

    }
}
