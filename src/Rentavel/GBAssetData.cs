/*
 * Identifies an asset by a base path, which is combined with a per-scale postfix and an extension
 * to form a scaled path. Equality and hashing depend only on that base path, so instances with the
 * same path act as one key.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

namespace Rentavel
{
	[Serializable]
	public class GBAssetData
	{
		public string basePath = string.Empty;

		public GBAssetData()
		{
		}

		public string GetScalePostfix(int scaleIndex)
		{
			return GBResolutionSettings.Instance.GetScale(scaleIndex).Postfix;
		}

		public string GetScaledBasePath(int scaleIndex, string extension)
		{
			return basePath + GetScalePostfix(scaleIndex) + extension;
		}

		public virtual bool IsEmpty()
		{
			// A null base path and an empty one both count as empty.
			return string.IsNullOrEmpty(basePath);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			GBAssetData assetData = obj as GBAssetData;
			if (assetData == null)
				return false;
			else
				return Equals(assetData);
		}

		public bool Equals(GBAssetData assetData)
		{
			if (assetData == null)
			{
				return false;
			}
			
			// The comparison is ordinal and case-sensitive, and two null paths compare equal.
			return (this.basePath == null ? assetData.basePath == null : this.basePath.Equals(assetData.basePath));
		}

		public override int GetHashCode()
		{
			return (basePath == null) ? 0 : basePath.GetHashCode();
		}
	}
}
