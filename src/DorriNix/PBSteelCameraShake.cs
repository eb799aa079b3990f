/*
 * Shakes the main camera by random offsets for 0.75 seconds and then returns it to its starting
 * position. Create wraps the private iterator so callers can start it. The shake runs at full
 * strength until 75% of the duration has passed, then fades linearly to zero.
 */
using UnityEngine;
using Rentavel;
using System.Collections;

namespace DorriNix
{
    public static class PBSteelCameraShake
    {
		public static GBCoroutine Create()
		{
			return new GBCoroutine(CameraShake);
		}
		
        private static IEnumerator CameraShake()
        {
            float duration = 0.75f; // The amount of time (seconds) to shake the camera.
            float magnitude = 3f; // The distance to jerk the camera.
            float elapsed = 0.0f;
            Vector3 originalCamPos = Camera.main.transform.position;
            while (elapsed < duration)
            {
                // While the game is paused, elapsed time does not advance and the camera is not
                // moved.
                if (Time.timeScale > 0)
                {
                    elapsed += Time.deltaTime;
                    float percentComplete = elapsed / duration; 
                    // Damper is 1 while percentComplete is at most 0.75, then falls linearly. At
                    // 0.875 it gives 1 - (3.5 - 3) = 0.5, and at 1.0 it gives 0.
                    float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
                    
                    // map value to [-1, 1]
                    float x = Random.value * 2.0f - 1.0f;
                    float y = Random.value * 2.0f - 1.0f;
                    x *= magnitude * damper;
                    y *= magnitude * damper;
                    
                    Camera.main.transform.position = new Vector3(x, y, originalCamPos.z);
                }
                
                yield return GBYieldInstructions.ContinueUpdate;
            }
			
            // Restores the position captured before the first frame.
            Camera.main.transform.position = originalCamPos;
        }
    }
}
