/*
 * Fades a full-screen image in to fadeColor and back out. Fade restarts the coroutine, which
 * raises alpha from 0 to 1, waits fadeDelay seconds, then lowers it toward 0. Instance finds the
 * scene's fader on first use and caches it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace  Generic
{
    public class ScreenFader : MonoBehaviour
    {
        private static ScreenFader _instance;
        public static ScreenFader Instance
        {
            get
            {
                if (!_instance)
                {
                    _instance = FindObjectOfType<ScreenFader>();
                }
                return _instance;
            }
        }
        Image fadeImage;

        [SerializeField]
        Color fadeColor;

        [Range(10, 0.0f)]
        [SerializeField]
        float fadeSpeed = 1f;

        [Range(0.0f, 3.0f)]
        [SerializeField]
        float fadeDelay;

        Coroutine fadeRoutine;

        void Awake()
        {
            fadeImage = GetComponent<Image>();
        }


        public void Fade()
        {
            fadeImage.gameObject.SetActive(true);
            // Stopping a running fade first keeps two coroutines from writing alpha at once, so
            // the new fade starts again from 0.
            if (fadeRoutine != null)
            {
                StopCoroutine(fadeRoutine);
            }
            fadeRoutine = StartCoroutine(ScreenFade());
        }



        IEnumerator ScreenFade()
        {
            // Each frame adds deltaTime/fadeSpeed, so each half takes about fadeSpeed seconds;
            // with fadeSpeed 1 at 60 fps that is roughly 60 frames.
            for (float i = 0; i <= 1; i += Time.deltaTime / fadeSpeed)
            {
                fadeImage.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, i);
                yield return null;
            }
            yield return new WaitForSeconds(fadeDelay);

            for (float i = 1; i >= 0; i -= Time.deltaTime / fadeSpeed)
            {
                fadeImage.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, i);
                yield return null;
            }
            fadeRoutine = null;
        }
    
    }
}
