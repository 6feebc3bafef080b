/*
 * Shows the lang entry chosen by GameMaster.langID in texti once, on Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random=UnityEngine.Random;

public class LangDisplay : MonoBehaviour
{
    public string[] lang;
    public Text texti;

	
	void Start ()
    {
        texti.text = lang[GameMaster.langID];
	}
}
