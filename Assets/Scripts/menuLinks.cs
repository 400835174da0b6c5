/// <summary>
/// Gives three handlers, each passing one fixed store page address to Application.OpenURL; stores
/// is not read here.
/// </summary>
[System.Serializable]
public class menuLinks : UnityEngine.MonoBehaviour
{

    public UnityEngine.GameObject[] stores;
    public virtual void Start()
    {
    }

    public virtual void playStore()
    {
        UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=com.synemex.pamplona");
    }

    public virtual void appStore()
    {
        UnityEngine.Application.OpenURL("https://itunes.apple.com/us/app/pamplona-smash/id881890196?mt=8");
    }

    public virtual void winStore()
    {
        UnityEngine.Application.OpenURL("http://www.windowsphone.com/en-us/store/app/pamplona-smash/e75ecd3a-ceff-4879-acc7-c8e29e199aa0");
    }
} // class menuLinks
