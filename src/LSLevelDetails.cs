using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A level's cell on the level selection page; the cell last pressed is _instance. Its "Unlocked"
/// button shows only while its level is unlocked.
/// </summary>
public class LSLevelDetails : MonoBehaviour, IPointerDownHandler
{
    public static LSLevelDetails _instance;

    public int levelNo;
    public bool _locked;

    void OnEnable()
    {
        _locked = levelNo > StaticVariables.iUnlockedLevels;
        transform.Find("Unlocked").gameObject.SetActive(!_locked);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _instance = this;
    }
}
