// Stand-ins for the maker's ad, billing and analytics services: they show no ads, sell nothing and send nothing.
using UnityEngine;

/// <summary> A service behaviour whose Api is created on first use. </summary>
public class ServiceStandIn<T> : MonoBehaviour where T : ServiceStandIn<T>
{
    static T _api;

    public static T Api
    {
        get
        {
            if (_api)
                return _api;
            var go = new GameObject("~" + typeof(T).Name);
            _api = go.AddComponent<T>();
            DontDestroyOnLoad(go);
            return _api;
        }
    }
}

public class BRAVOLIA_Ads : ServiceStandIn<BRAVOLIA_Ads>
{
    public static bool allowInitLoadAds;
}

public class BRAVOLIA_IAP : ServiceStandIn<BRAVOLIA_IAP> { }

public class BRAVOLIA_Analytics : ServiceStandIn<BRAVOLIA_Analytics> { }
