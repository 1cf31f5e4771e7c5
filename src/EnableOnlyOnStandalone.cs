using UnityEngine;

public class EnableOnlyOnStandalone : MonoBehaviour
{
    public GameObject objectToEnable;

    void Awake()
    {
        if (
#if UNITY_IOS || UNITY_ANDROID
        true
#else
        false
#endif

            )
        {
            gameObject.SetActive(false);

        }
    }
}
