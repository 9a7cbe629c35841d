/*
 * AddSoundHandler creates a GameObject named newSoundName with a SoundHandler component. It places
 * the object at this transform's position as a child and sets the handler's ID to the same name.
 */
using UnityEngine;
using EasyEditor;

public class SoundManager : MonoBehaviour
{
    [Image]
    public string easyEditorImage = "Assets/EasyEditor/Examples/icon.png";

    [Space(20)]
    [Comment("Ensure you input a new sound name before to click on Add Sound Handler")]
    public string newSoundName = string.Empty;
 	
    [Inspector]
	private void AddSoundHandler()
    {
        GameObject newSound = new GameObject(newSoundName, typeof(SoundHandler));
        newSound.transform.position = transform.position;
        newSound.transform.parent = transform;
        newSound.GetComponent<SoundHandler>().ID = newSoundName;
    }
}
