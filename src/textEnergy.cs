/*
 * Shows the static energy counter in a UI Text and mirrors it into the saveEnergy PlayerPrefs key
 * each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class textEnergy : MonoBehaviour
{
    Text energyText;
    /// <summary>
    /// Static, so any script can change it without a reference to this component.
    /// </summary>
    public static int energy;


    void Start()
    {
        energyText = GetComponent<Text>();
        // GetInt returns 0 when the key is missing.
        energy = PlayerPrefs.GetInt("saveEnergy");
    }

    void Update()
    {
        if(PlayerPrefs.HasKey("saveEnergy")){
            if(PlayerPrefs.GetInt("saveEnergy") != energy){
                PlayerPrefs.SetInt("saveEnergy", energy);
                PlayerPrefs.Save();
                }
        } else {
            // Only the key is created here; a nonzero energy is written back on the next frame's
            // comparison.
            PlayerPrefs.SetInt("saveEnergy", 0);
        }
        
        PlayerPrefs.Save();
        energyText.text = " " + energy;
    }
}
