using UnityEngine;

/// <summary>
/// Screen shown to invite players to join the community; both button handlers have empty bodies, so
/// clicks change nothing.
/// </summary>
public class JoinCommunityScreenController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LazyClicked()
    {
        
    }
    
    public void GoClicked()
    {
        
    }
}
