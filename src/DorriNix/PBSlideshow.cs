/*
 * Plays the three-slide sequence between games. The slides move in one after another, then the
 * fader fades out, all inside one coroutine group started on the caller's controller. Finished
 * polls that group and Destroy stops it and removes root. Both need Start to have run first, since
 * tweens is assigned only there.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix {

// Class for managing slideshow between games
[System.Serializable]
public class PBSlideshow
{
    public GameObject root;
    public GameObject fader;
    public GameObject slide1;
    public GameObject slide2;
    public GameObject slide3;

    private GBCoroutineGroup tweens;

    public GBCoroutine Start(IGBCoroutineController controller)
    {
        root.SetActive(true, GBActiveScopeFlags.All, false);
        // Layout runs before the tweens are built, so the relative offsets are measured from each
        // slide's final placed position.
        GBLayoutUtils.RunLayouts(root);

        GBTweenData cfg = new GBTweenData();
        cfg.direction = GBTweenDirection.From;
        cfg.type = GBTweenType.Position;
        cfg.easeType = GBEaseType.ExpoEaseIn;
        cfg.duration = 0.5f;
        cfg.endDelay = 0.5f;
        // Because the settings are relative, each slide's vector below is an offset from where
        // layout placed it, alternating -350, 350, -350 on x.
        cfg.relative = true;

        GBTween tween1 = new GBTween(slide1, cfg, new Vector3(-350f, 0f, 0f));
        tween1.Settings.skipFrames = 1;
        GBTween tween2 = new GBTween(slide2, cfg, new Vector3(350f, 0f, 0f));
        // WaitFor chains the tweens, so each slide starts only after the previous one. The fade
        // waits for the third slide and then a further 1 second.
        tween2.WaitFor = tween1;
        GBTween tween3 = new GBTween(slide3, cfg, new Vector3(-350f, 0f, 0f));
        tween3.WaitFor = tween2;

        GBTween tween4 = GBTween.FadeOut(fader, 0.75f, GBEaseType.QuadEaseIn);
        tween4.Settings.startDelay = 1.0f;
        tween4.WaitFor = tween3;

        tweens = new GBCoroutineGroup();
        tweens.Add(tween1);
        tweens.Add(tween2);
        tweens.Add(tween3);
        tweens.Add(tween4);

        return controller.StartCoroutine(tweens);
    }

    public bool Finished()
    {
        return tweens.Finished();
    }

    public void Destroy()
    {
        tweens.Stop();
        Object.Destroy(root);
    }
}

} // namespace
