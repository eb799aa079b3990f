/*
 * Plays shriek clips through a small pool of AudioSource components added to the singleton's
 * GameObject. There are at most two for each clip, so no more than two copies of a clip sound at
 * once.
 */
using System.Collections.Generic;
using UnityEngine;
using Rentavel;

namespace DorriNix
{
/////////////////////////////////////////////////////////////////////////////////////////////////////////////
public class PBEelShriekPlayer : Rentavel.GBSingletonMonoBehaviour<PBEelShriekPlayer>, Rentavel.IGBAutoCreateSingleton
{
    // FIELDS
#region FIELDS
    
    const int MAX_PER_CLIP_TYPE = 2;
    
    Dictionary< AudioClip, List<AudioSource> > Sources = new Dictionary< AudioClip, List<AudioSource> >();
    
    #endregion
    //=======================================//

    // METHODS
#region METHODS
    
    public bool PlayShriek(AudioClip shriek)
    {
        AudioSource source = GetAvailableSource(shriek);
        if (source == null)
            return false;
    
        source.clip = shriek;
        source.Play();
        return true;
    }
    
    AudioSource GetAvailableSource(AudioClip clip)
    {
        AudioSource result = null;
        
        // Each clip gets its own list the first time it is requested.
        if (!Sources.ContainsKey(clip))
            Sources.Add(clip, new List<AudioSource>());

        var sources = Sources.Get(clip);
        
        // search for an existing audio source not being used
        for (int i = 0; i < sources.Count; i++)
        {
            if (!sources[i].isPlaying)
            {
                result = sources[i];
                break;
            }
        }
        // if we couldnt find one, create one if we havent already created the max for this clip
        if (result == null && sources.Count < MAX_PER_CLIP_TYPE)
        {
            result = gameObject.AddComponent<AudioSource>();
            result.playOnAwake = false;
            sources.Add(result);
        }
        
        return result;
    }
    
    void PlayClipWithSource(AudioClip c, AudioSource s)
    {
    }
    
    /// <summary>
    /// These values are given to the auto-created singleton: its object name, no hide flags, and
    /// false for DontDestroyOnLoad.
    /// </summary>
    public string SingletonName()
    {
        return "_EelShriekPlayer";
    }
    
    public HideFlags SingletonHideFlags()
    {
        return HideFlags.None;
    }
    
    public bool DontDestroyOnLoad()
    {
        return false;
    }

    #endregion
    }
}
