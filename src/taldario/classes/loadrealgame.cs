/*
 * On first run sets BestScore to zero and marks the run done, then always loads scene 1.
 */
using System;
using UnityEngine;

[Serializable]
public class loadrealgame : MonoBehaviour
{
	public virtual void Start()
	{
		if(PlayerPrefs.GetInt("itfirstrun") == 0)
		{
			PlayerPrefs.SetInt("BestScore",0);
			PlayerPrefs.SetInt("itfirstrun",1);
		}
		Application.LoadLevel(1);
	}

	public virtual void Update(){}

}
