/*
 * At start, sets the main texture of the first material on the first child's `SkinnedMeshRenderer`
 * from the chosen character. A `characterIndex` of 1 to 4 selects `flashColor[0]` to
 * `flashColor[3]`; any other value leaves the texture as it was.
 */
using UnityEngine;

public class FlashColorSelector : MonoBehaviour {

	public Texture[] flashColor;

	// Use this for initialization
	void Start () 
	{

		if(MenuHandler.characterIndex == 1)
		{
			transform.GetChild (0).GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = flashColor[0]; 
		}

		if(MenuHandler.characterIndex == 2)
		{
			transform.GetChild (0).GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = flashColor[1]; 
		}

		if(MenuHandler.characterIndex == 3)
		{
			transform.GetChild (0).GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = flashColor[2]; 
		}

		if(MenuHandler.characterIndex == 4)
		{
			transform.GetChild (0).GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = flashColor[3]; 
		}
	
	}
	
}
