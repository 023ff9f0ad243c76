using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

// A simple example of how to use a placement id and ads result callback. Attach to a GameObject with a Button component.
[RequireComponent(typeof(Button))]
public class UnityAdsButton : MonoBehaviour
{
    Button m_Button;
    GameObject AdButton;
    [SerializeField] GameObject gameManager;

    public string placementId = "rewardedVideo";

    // Use this for initialization
    void Start()
    {
        m_Button = GetComponent<Button>();
        AdButton = this.gameObject;

        if (m_Button) m_Button.onClick.AddListener(ShowAd);
    }

    void Update()
    {
        // Turning the button on or off every frame keeps it clickable only while the placement has
        // an ad ready; the object stays active, so this check goes on running.
        if (m_Button) { m_Button.interactable = Advertisement.IsReady(placementId); }
    }

    void ShowAd()
    {
        ShowOptions options = new ShowOptions();
        // The result arrives through this callback, so the reward must be granted there and not
        // after Show returns.
        options.resultCallback = HandleShowResult;

        Advertisement.Show(placementId,options);
    }

    void HandleShowResult(ShowResult result)
    {
        // Only a finished video opens the hint; skipped and failed results give nothing.
        if (result == ShowResult.Finished)
        {
            Debug.Log ("Video completed - Offer a reward to the player");
            gameManager.GetComponent<GameManager>().OpenHint();
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning ("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError ("Video failed to show");
        }
    }
}
