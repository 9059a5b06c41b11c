/*
 * Fades in an intro, then loads Scene_Play asynchronously with activation held back, counting a
 * percentage label to follow load progress. Unity halts progress at 0.9 while activation is
 * disallowed, so the label climbs to 89. Activation is then allowed and the label counts to 100,
 * fades out and this object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class IntroControl : MonoBehaviour {

	public Text m_Text;

	public TweenAlpha tweenAlpha;

	void Start () {
		SwitchToPlayScene();
	}

	public void SwitchToPlayScene(){
		StartCoroutine(LoadScene());
	}

	IEnumerator LoadScene(){
		yield return null;
		yield return new WaitForSeconds(.5f);
		tweenAlpha.PlayForward();
		yield return new WaitForSeconds(.5f);

        AsyncOperation operation = SceneManager.LoadSceneAsync("Scene_Play");
		// Prevent from loading too quick as it looks ugly otherwise
		operation.allowSceneActivation = false; //avoid fire all `Awake` and `OnEnable` at Scene_Play

		int displayNumber = 0;
		while (!operation.isDone)
		{
			int curPercent = (int)(operation.progress * 100);
			// Advances at most one percent per frame and never ahead of real progress, stopping at
			// 89.
			while (displayNumber < 89)
			{
				curPercent = (int)(operation.progress * 100);

				if(curPercent > displayNumber) displayNumber++;
				m_Text.text = displayNumber +"%";
				yield return new WaitForEndOfFrame();
			}

			// wait loaded done
			if (operation.progress >= 0.9f)
			{
				// Activation is only allowed once progress reaches 0.9, when loading is done and
				// waiting.
				operation.allowSceneActivation = true;


				while (displayNumber < 100)
				{
					displayNumber++;
					m_Text.text = displayNumber +"%";
					yield return new WaitForEndOfFrame();
				}
				m_Text.text = "100%";
				yield return new WaitForEndOfFrame();

				tweenAlpha.PlayReverse();
				yield return new WaitForSeconds(.5f);
				Destroy(gameObject);
			}
			yield return null;
		}
	}
}
