/*
 * A persistent singleton that writes the device's model, graphics, processor and feature details
 * to the Unity console when it starts. Instance is set in Awake, so other scripts can reach the
 * object from their Start onward. The object is kept across scene loads.
 */
using UnityEngine;

public class SystemProperties : MonoBehaviour {
    public static SystemProperties Instance;

    void Awake()
    {
        Instance = this; 
    }

    // Use this for initialization
    void Start () {
        // Marked persistent in Start, after Awake has already published Instance.
        DontDestroyOnLoad(gameObject);

        PrintSystemInfo();
	}

    /// <summary>
    /// Every line goes to Debug.Log, so the output appears in the editor console or the player log.
    /// </summary>
    void PrintSystemInfo()
    {
        Debug.Log("Model ::" + SystemInfo.deviceModel);
        Debug.Log("Name  ::" + SystemInfo.deviceName);
        Debug.Log("Type ::" + SystemInfo.deviceType);
        Debug.Log("ID ::" + SystemInfo.deviceUniqueIdentifier);

        Debug.Log("G-ID ::" + SystemInfo.graphicsDeviceID);
        Debug.Log("G-Name ::" + SystemInfo.graphicsDeviceName);
        Debug.Log("G-Type ::" + SystemInfo.graphicsDeviceType);
        Debug.Log("G-Vendor ::" + SystemInfo.graphicsDeviceVendor);
        Debug.Log("G-Vendor ID ::" + SystemInfo.graphicsDeviceVendorID);
        Debug.Log("G-Version ::" + SystemInfo.graphicsDeviceVersion);
        Debug.Log("G-Memory ::" + SystemInfo.graphicsMemorySize);

        Debug.Log("Texture Size ::" + SystemInfo.maxTextureSize);

        // processorCount is the number of logical processors the system reports.
        Debug.Log("Processor Count: ::" + SystemInfo.processorCount);
        Debug.Log("Processor Freq ::" + SystemInfo.processorFrequency);
        Debug.Log("Processor Type ::" + SystemInfo.processorType);

        Debug.Log("S-ImgEffects ::" + SystemInfo.supportsImageEffects);
        Debug.Log("S-Shadows ::" + SystemInfo.supportsShadows);
    }
}
