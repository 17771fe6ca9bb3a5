/*
 * While playing, steps three named child GUITextures through a repeating pattern every 10 frames:
 * none shown, then one, two, three, then back to none. Play resets the frame count and starts;
 * Stop freezes whatever is shown.
 */
using UnityEngine;

public class TeShuTiShi : MonoBehaviour
{
	bool TeShuTiShi_Play;
	GameObject TeShuTiShi1;
	GameObject TeShuTiShi2;
	GameObject TeShuTiShi3;
	int frames;
	int TeShuTiShi_Num;
	// Use this for initialization
	void Start ()
	{
		// Children are matched by exact name; one not found stays null.
		foreach (Transform tran in gameObject.GetComponentsInChildren<Transform>()) {
			if (tran.name == "TeShuTiShi1") {
				TeShuTiShi1 = tran.gameObject;		
			} else if (tran.name == "TeShuTiShi2") {
				TeShuTiShi2 = tran.gameObject;		
			} else if (tran.name == "TeShuTiShi3") {
				TeShuTiShi3 = tran.gameObject;		
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (TeShuTiShi_Play) {
			frames++;
			// Frames 10, 20 and 30 each run one step, so the four-state cycle takes 40 frames.
			if (frames % 10 == 0) {

				switch (TeShuTiShi_Num) {

				case 0:
					TeShuTiShi1.guiTexture.enabled = false;
					TeShuTiShi2.guiTexture.enabled = false;
					TeShuTiShi3.guiTexture.enabled = false;
					break;
				
				case 1:
					TeShuTiShi1.guiTexture.enabled = true;
					TeShuTiShi2.guiTexture.enabled = false;
					TeShuTiShi3.guiTexture.enabled = false;
					break;
				
				case 2:
					TeShuTiShi1.guiTexture.enabled = true;
					TeShuTiShi2.guiTexture.enabled = true;
					TeShuTiShi3.guiTexture.enabled = false;
					break;
				
				case 3:
					TeShuTiShi1.guiTexture.enabled = true;
					TeShuTiShi2.guiTexture.enabled = true;
					TeShuTiShi3.guiTexture.enabled = true;
					break;
				
				default:
					break;
				}		
				// Play does not reset TeShuTiShi_Num, so after Stop and Play the cycle resumes
				// where it left off.
				if (TeShuTiShi_Num < 3) {
					TeShuTiShi_Num++;		
				} else {
					TeShuTiShi_Num = 0;
				}

			}
		}
	}

	public void Play ()
	{
		frames = 0;
		TeShuTiShi_Play = true;
	}

	public void Stop ()
	{
		TeShuTiShi_Play = false;
	}
}
