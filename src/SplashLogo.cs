using UnityEngine;

/// <summary>
/// Inspector entry of SplashLogos: a logo object with the material it fades in on and the one it
/// stays on.
/// </summary>
[System.Serializable]
public class SplashLogo
{
    public GameObject logo;
    public Material transparentMaterial;
    public Material solidMaterial;
}
