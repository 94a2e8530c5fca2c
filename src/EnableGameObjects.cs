/*
 * On each enable with onStart set, activates every non-null object in myObj, or deactivates them
 * when isreverse.
 */
using UnityEngine;
public class EnableGameObjects : MonoBehaviour
{
	public GameObject[] myObj;
	public bool isreverse;
	public bool onStart;

	void myAciton()
	{
		for(int i = 0; i < myObj.Length; ++i)
		{
			if(myObj[i] != null) myObj[i].SetActive (!isreverse);
		}

	}

	void OnEnable()
	{
		 if(onStart) myAciton();
	}
}
