/*
 * An achievement whose progress is a validated integer kept under this object's prefs, with its
 * Min or Max as the goal depending on the type. Update moves progress by the type's rule; once the
 * goal is met, Unlock snaps progress to the goal, sets the New flag and raises AchievementEarned.
 */
using UnityEngine;
using System;

namespace Rentavel {
public class GBAchievement : GBPrefs 
{
	public event EventHandler AchievementEarned;

	public 	GBAchievementType 	Type 			{ get; private set; }
	public 	string 				Description		{ get; private set; }
	
	private GBValidatedInt 		Count;
	private GBValidatedBool 	IsNewFlag;
	 
	/// <summary>
	/// The description is a format string whose {0} is filled with the goal: Min for LowMark, Max
	/// otherwise.
	/// </summary>
	public GBAchievement( string keyPrefix, GBValidatedInt goal, string description, GBAchievementType type, GBValidatedPref parent ) : base( keyPrefix, parent )
	{
		Count 			= goal;
		Count.AddParent(this);
		
		IsNewFlag 	= new GBValidatedBool("New",false,this);
		Type 			= type;
		
		if( type == GBAchievementType.LowMark )
		{
			description = string.Format(description,goal.Min);
		}
		else
		{
			description = string.Format(description,goal.Max);
		}
		
		Description 	= description;
	}

	public int Progress()
	{
		return Count.Value;
	}
	
	public virtual bool IsActive()
	{
		return true;
	}
	
	public int Goal()
	{
		if( Type == GBAchievementType.LowMark )
		{
			return Count.Min;
		}
		
		return Count.Max;
	}
	
	/// <summary>
	/// Ignored while inactive or once unlocked, so this path unlocks only on the update that first
	/// meets the goal.
	/// </summary>
	public void Update( int amount )
	{
		if( IsActive() && !IsUnlocked() )
		{
			switch( Type )
			{
			case GBAchievementType.Cumulative:
				Count.AddClamp( amount );
				break;
			case GBAchievementType.HighMark:
				Count.SetMaxClamp( amount );
				break;
			case GBAchievementType.LowMark:
				Count.SetMinClamp( amount );
				break;
			}
			
			if( IsUnlocked() ) 
			{
				Unlock(true);
			}
		}
	}
	
	/// <summary>
	/// With setNotification false the progress is only snapped to the goal, with no New flag and no
	/// event.
	/// </summary>
	public virtual void Unlock( bool setNotification )
	{
		Count.Value = Goal();
		if( setNotification )
		{
			IsNewFlag.Value = true;
			if( AchievementEarned != null ) 
			{
				AchievementEarned( this, EventArgs.Empty );
			}
		}
	}
	
	/// <summary>
	/// E.g. LowMark with Min 30 is unlocked at 30 or below; any other type with Max 10 is unlocked
	/// at 10 or above.
	/// </summary>
	public bool IsUnlocked()
	{
		if( Type == GBAchievementType.LowMark )
		{
			return Count.Value <= Goal();
		}
		
		return Count.Value >= Goal();
	}
	
	public bool IsNew()
	{
		return IsNewFlag.Value;
	}
	
	public void ClearIsNew()
	{
		IsNewFlag.Value = false;
	}
} 
} // namespace
