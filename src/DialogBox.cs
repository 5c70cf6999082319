using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pop-up that AdsManager copies from a prefab and fills; the pop-up name tells the positive
/// button what to do. Every button closes the box.
/// </summary>
public class DialogBox : MonoBehaviour
{
    public Text headingText;
    public Text positiveButtonText;
    public Text negativeButtonText;
    public Text instructionText;
    public Image image;
    public GameObject negativeButton;

    string popUpName;

    /// <summary>
    /// Two buttons: the only form that shows the negative button.
    /// </summary>
    public void SetPopUpDetails(string popUp, string heading, string positive, string negative, string instruction, Sprite sprite)
    {
        SetPopUpDetails(popUp, heading, positive, instruction, sprite);
        negativeButtonText.text = negative;
        negativeButton.SetActive(true);
    }

    public void SetPopUpDetails(string popUp, string heading, string positive, string instruction, Sprite sprite)
    {
        SetPopUpDetails(popUp, heading, positive, sprite);
        instructionText.text = instruction;
    }

    /// <summary>
    /// Heading and one button; the instruction is left empty.
    /// </summary>
    public void SetPopUpDetails(string popUp, string heading, string positive, Sprite sprite)
    {
        popUpName = popUp;
        headingText.text = heading;
        positiveButtonText.text = positive;
        instructionText.text = string.Empty;
        image.sprite = sprite;
        negativeButton.SetActive(false);
    }

    public void OnPositiveButtonClick()
    {
        if (popUpName == "RateUsPopUp")
        {
            // Stored as the string "true", the exact text ShowRateUsPopUp checks.
            PlayerPrefs.SetString("RateUsClicked", "true");
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        }
        else if (popUpName == "RemoveAdsPopUp")
        {
            AdsManager.Instance.PurchaseProduct("remove_ads");
        }
        Destroy(gameObject);
    }

    public void OnNegativeButtonClick()
    {
        Destroy(gameObject);
    }
}
