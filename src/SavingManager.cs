/*
 * Writes values to PlayerPrefs by key, storing bools as floats 1 or 0 so they read back with
 * GetFloat.
 */
using UnityEngine;

public class SavingManager : MonoBehaviour      //General saving class
{
    public void SaveValue(string ID, float value)
    {
        PlayerPrefs.SetFloat(ID, value);
    }
    public void SaveBool(string ID, bool value)
    {
        if (value == true){
            PlayerPrefs.SetFloat(ID, 1);
            return;
        }
        PlayerPrefs.SetFloat(ID, 0);
    }
}
