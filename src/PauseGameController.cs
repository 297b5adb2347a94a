/*
 * Static pause switch. PauseGame stops time and audio and dims the scene's point light and halo,
 * remembering their earlier values for UnPauseGame to restore.
 */
using UnityEngine;

public class PauseGameController : MonoBehaviour
{
    /// <summary>
    /// State lives in static fields between calls, so PauseGame and UnPauseGame must alternate. A
    /// second PauseGame would record the paused values as the ones to restore.
    /// </summary>
    private static float savedTimeScale;

    private static float originalLightIntensity;
    private static Color originalLightColor;
    private static Light light;

    private static Light lightHalo;
    private static Color originalHaloColor;

    public static void PauseGame()
    {
		savedTimeScale = Time.timeScale;
        Time.timeScale = 0.0f;
        AudioListener.pause = true;

        GameObject lightGameObject = GameObject.Find("Point light");
        if (lightGameObject != null) {
	        light = (Light) lightGameObject.GetComponent("Light");
	        originalLightIntensity = light.intensity;
	        originalLightColor = light.color;
	        light.intensity = 3.0f;
	        light.color = new Color(0.086f, 0.090f, 0.106f);
        }
        
        GameObject lightHaloGameObject = GameObject.Find("Point light-halo");
        if (lightHaloGameObject != null) {
	        lightHalo = (Light) lightHaloGameObject.GetComponent("Light");
	        originalHaloColor = lightHalo.color;
	        lightHalo.color = new Color(0.086f, 0.090f, 0.106f);
        }
    }

    public static void UnPauseGame()
    {
        Time.timeScale = savedTimeScale;
        AudioListener.pause = false;
        
        // Unity's overloaded null check also catches a light destroyed along with an earlier
        // scene.
        if (light != null) {
	        light.intensity = originalLightIntensity;
	        light.color = originalLightColor;
        }
        
        if (lightHalo != null) {
	        lightHalo.color = originalHaloColor;
        }
    }

    public static bool IsGamePaused()
    {
        // Any code that sets the time scale to 0 counts as paused here.
        return Time.timeScale == 0.0f;
    }
}
