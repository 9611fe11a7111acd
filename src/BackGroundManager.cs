/*
 * Shows the scene background by indexing the sprite array with StoryManager.backImageNumber, once
 * at Start and again whenever SetBackImageFromBackNum is called.
 */
using UnityEngine;
using UnityEngine.UI;
public class BackGroundManager : MonoBehaviour
{
	public GameObject imageBackGround;

	public Sprite[] pictureBackGround = new Sprite[28];

	void Start ()
	{
		SetBackImageFromBackNum ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	public void SetBackImageFromBackNum(){
		imageBackGround.GetComponent<Image> ().sprite = pictureBackGround [StoryManager.backImageNumber];
	}
}
