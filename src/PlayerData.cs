/*
 * Serializable shape of the save string that InGameData writes as JSON to PlayerPrefs; JsonUtility
 * serializes its public fields, including the character unlock list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    public int pickedChar;
    public int cookies;
    public int cystals;
    public int highscore;
    public int power1;
    public int power2;
    public int power3;
    public int doublechar;
    
    public bool premium;
    public bool doublecookie;
    public bool freelife;

    public bool twitter;
    public bool facebook;
    public bool rated;

    public List<int> characterList = new List<int>();
    
}
