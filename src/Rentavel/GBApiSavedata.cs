/*
 * Lazily created singleton of prefs stored under the "GBAPI-" prefix. Its constructor registers
 * the license-verified flag with a default of false, then validates and saves.
 */
using UnityEngine;

namespace Rentavel
{
public class GBApiSaveData : GBPrefs
{
	// public global pref object
    public GBValidatedBool IsLicenseVerified;
    
    #region Singleton
    private static volatile GBApiSaveData instance;

    private GBApiSaveData () : base("GBAPI-")
    {
        // globals defined here
        IsLicenseVerified 	= new GBValidatedBool("ILGP", false, this);

        Validate();
        Save();
    }

    private static object syncRoot = new object();

    public static GBApiSaveData Instance
    {
        get
        {
            // Double-checked locking: the outer check skips the lock once an instance exists. The
            // inner check stops two threads that both passed the outer check from constructing
            // twice.
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new GBApiSaveData();
                    }
                }
            }

            return instance;
        }
    }
    #endregion
}

} // namespace
