/*
 * Shows the objects for one of two levels that share a scene, once, in Awake, based on
 * AppLevelData. In time-trial mode the target icons are hidden and the whole object is
 * deactivated. Otherwise, the entry whose LevelInd matches SelectedLevelInd is enabled and the
 * other is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LevelObjects {
    public int LevelInd;
    public GameObject StartingPos;
    public GameObject EndPos;
    public GameObject SpawnPosition;
    public Image TargetIcon;

    /// <summary>
    /// All four references must be assigned, since none is null-checked.
    /// </summary>
    public virtual void EnableObjects(bool enable) {
        StartingPos.SetActive(enable);
        EndPos.SetActive(enable);
        SpawnPosition.SetActive(enable);
        TargetIcon.enabled = enable;
    }
}

[System.Serializable]
public class LevelObjScript : MonoBehaviour {
    public LevelObjects[] LevelSpecificObjects = null;

    public virtual void Awake() {
        if (AppLevelData.Game_Mode == AppLevelData.GameMode.TIME_TRIAL) {
            // Index 0 is read without a length check, so the array needs at least one entry.
            LevelSpecificObjects[0].TargetIcon.enabled = false;
            if (LevelSpecificObjects.Length > 1) {
                LevelSpecificObjects[1].TargetIcon.enabled = false;
            }
            gameObject.SetActive(false);
        }
        else if (LevelSpecificObjects.Length > 1) { 
            if (AppLevelData.SelectedLevelInd == LevelSpecificObjects [0].LevelInd) {
                LevelSpecificObjects [1].EnableObjects (false);
                LevelSpecificObjects [0].EnableObjects (true);   
            }
            else if (AppLevelData.SelectedLevelInd == LevelSpecificObjects[1].LevelInd) {
                LevelSpecificObjects[0].EnableObjects(false);
                LevelSpecificObjects[1].EnableObjects(true);
            }
        }
    }

}
