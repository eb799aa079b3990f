/*
 * On Awake, copies the slides of the game chosen by the saved ActiveGameIndex into templateSlides,
 * then destroys every per-game slide set.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
public class PBSlideshowController : GBMonoBehaviour
{
	[System.Serializable]
	public class PBSlides
	{
		public GBResolutionSelector slide1;
		public GBResolutionSelector slide2;
		public GBResolutionSelector slide3;

		public void Destroy() {
			Object.Destroy(slide1.gameObject);
			Object.Destroy(slide2.gameObject);
			Object.Destroy(slide3.gameObject);
		}

		public void Clone(PBSlides dna) {
			this.slide1.Clone(dna.slide1);
			this.slide2.Clone(dna.slide2);
			this.slide3.Clone(dna.slide3);
		}
	}

	public PBSlides[] gameSlides;
    public PBSlides templateSlides;

    void Awake()
    {
    	for (int i = 0; i < gameSlides.Length; i++) {
    		if (i == PBSaveData.Instance.Globals.ActiveGameIndex.Value) {
    			// The match is cloned before the destroy call in the same iteration, so its source
    			// still exists when it is copied. If no index matches, the template keeps its own
    			// contents.
    			templateSlides.Clone(gameSlides[i]);
    		}
    		gameSlides[i].Destroy();
    	}
    }
}
}
