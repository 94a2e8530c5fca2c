/*
 * On start, shows each sheep whose level index is finished and only the effect at index lastLevel.
 */
using UnityEngine;

public class CheckLevelFinished : MonoBehaviour
{
	public GameObject[] _sheeps;
	public GameObject[] _fx;

	// Use this for initialization
	void Start () 
	{
		for(int i=0; i<_sheeps.Length; i++)
		{
			_sheeps[i].SetActive(LevelFinishGlobal.st.isLevelFinish[i]);
		}

		for(int i=0; i<_fx.Length; i++)
		{
			_fx[i].SetActive(LevelFinishGlobal.st.lastLevel == i);
		}
	}
}
