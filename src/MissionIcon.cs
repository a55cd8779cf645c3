/*
 * Two data classes each pair a mission type with either a sprite or a material.
 * MissionIcon.ChangeIcon looks up the entry for a mission type and restyles whichever renderer is
 * assigned.
 */
using UnityEngine;

[System.Serializable]
public class MissionIconData
{
    public MissionType missionType;
    public MissionType_Secondary missionTypeSecondary;
    public Sprite sprite;
}

[System.Serializable]
public class MissionMaterialData
{
    public MissionType missionType;
    public MissionType_Secondary missionTypeSecondary;
    public Material material;
}

public class MissionIcon : MonoBehaviour {

    public MissionIconSet iconSet;
    public MissionMaterialSet materialSet;

    public UnityEngine.UI.Image image;
    public SpriteRenderer sprite;
    public MeshRenderer mesh;

    public void ChangeIcon(MissionType missionType, MissionType_Secondary missionTypeSecondary)
    {
        // A material set takes precedence over the icon set. Matching uses missionType only, and
        // because the loop does not break, the last matching entry wins.
        if (materialSet != null)
        {
            foreach(MissionMaterialData data in materialSet.icons)
            {
                if (missionType == data.missionType)
                {
                    if (mesh != null)
                        mesh.material = data.material;
                }
            }
        }
        else
        {
            foreach(MissionIconData data in iconSet.icons)
            {
                if (missionType == data.missionType)
                {
                    // The SpriteRenderer is preferred; the UI Image is used only when sprite is
                    // unassigned.
                    if (sprite != null)
                        sprite.sprite = data.sprite;
                    else
                        image.sprite = data.sprite;
                }
            }
        }
    }
}
