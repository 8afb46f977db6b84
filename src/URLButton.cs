using UnityEngine;

public class URLButton : MonoBehaviour
{
    string bundle;
    string companyName;

    void Awake()
    {
        // Cached here, so both button handlers depend on Awake having run first.
        bundle = Application.identifier;
    }

    void SetCompanyName()
    {
        // Matches on the first 15 characters of the identifier; when none of the prefixes matches,
        // companyName keeps its previous value.
        switch (bundle.Substring(0, 15))
        {
            case "com.studioalpha":
                companyName = "Studio+Alpha";
                break;
            case "com.studiobravo":
                companyName = "Studio+Bravo";
                break;
            case "com.studiodelta":
                companyName = "Studio+Delta";
                break;
            case "com.studiogamma":
                companyName = "Studio+Gamma";
                break;
            case "com.studiosigma":
                companyName = "Studio+Sigma";
                break;
        }
    }

    public void FreeGamesBtn()
    {
        SetCompanyName();
        if (Debug.isDebugBuild)
        {
            Debug.Log(companyName);
        }
        Application.OpenURL("market://search?q=pub:" + companyName);
    }
    public void RateUs()
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log(bundle);
        }
        Application.OpenURL("market://details?id=" + bundle);
    }
}
