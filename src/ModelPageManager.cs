/*
 * Holds inspector links to a menu page and two buttons, and reads model background, shadow and
 * lighting options from PlayerPrefs.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ModelPageManager : MonoBehaviour
{
    [SerializeField] private MenuPage modelPage;
    [SerializeField] private Button iltanButton;
    [SerializeField] private Button mikuButton;

    void Start()
    {
    }

    private void Update()
    {
    }


    private void ApplyMiscSettings()
    {
        //モデル背景	Misc_BackPlateSource
        string[] backMdSource = PlayerPrefs.GetString("Misc_BackPlateSource").Split(",");
        // Only a stored 1 counts as enabled; a missing key reads as 0, so false.
        bool shadowReceiver = PlayerPrefs.GetInt("Misc_useShadowRecieve") == 1;
        bool useLit = PlayerPrefs.GetInt("Misc_useLit") == 1;
    }
}
