using UnityEngine;

/// <summary>
/// Screen shown to invite players to join the community.
/// </summary>
public class JoinCommunityScreenController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Shown once: the key saved at the first opening closes the screen at a later one.
        if (PlayerPrefs.GetInt(DataKey.DeveloperCommunityJoinShowed.ToString()) == 1)
        {
            gameObject.SetActive(false);
            return;
        }
        PlayerPrefs.SetInt(DataKey.DeveloperCommunityJoinShowed.ToString(), 1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LazyClicked()
    {
        AnalyticsHelper.DeveloperCommunityScreenDone(false);
        gameObject.SetActive(false);
    }
    
    public void GoClicked()
    {
        gameObject.SetActive(false);
        AnalyticsHelper.DeveloperCommunityScreenDone(true);
        Application.OpenURL(Constants.VK_GROUP_LINK);
    }
}
