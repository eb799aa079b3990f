/*
 * Pool of PBCliffSeagull objects; all of its behaviour comes from GBPool.
 */
using UnityEngine;

using Rentavel;

namespace DorriNix
{
	public class PBCliffSeagullPool : GBPool<PBCliffSeagull> 
	{

	}

}
