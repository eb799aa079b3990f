/*
 * Pool of PBHitFlash effects; all of its behaviour comes from GBPool.
 */
using UnityEngine;

using Rentavel;

namespace DorriNix
{
	public class PBHitFlashPool : GBPool<PBHitFlash> 
	{

	}

}
