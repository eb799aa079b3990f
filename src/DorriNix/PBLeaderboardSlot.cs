#define UNITY_EDITOR
using UnityEngine;
using System.Linq;
using Rentavel;
using TMPro;

namespace DorriNix
{
// class controller for leaderboard slot components
public class PBLeaderboardSlot : MonoBehaviour
{
    /*
     * Editor Properties 
     */
    
    public GameObject PictureFrame = null;
    public GameObject PictureFrameBack = null;
    public GBResolutionSelector Picture = null;
    public GameObject DefaultPicture = null;

    public GameObject LocalPlayerHighlight = null;

    public TextMeshPro Rank = null;
    public TextMeshPro Name = null;
    public TextMeshPro Score = null;


    /*
     * Private data
     */

    private Bounds? PictureStartingBounds = null;


    /*
     * Methods
     */

    private void SetDefaults(bool isActive)
    {
        // Frame and backing stay visible even for an empty slot; only the rank, name, score and
        // default photo follow isActive.
        PictureFrame.SetActive(true);
        PictureFrameBack.SetActive(true);

        // The real photo stays hidden until p_OnPhotoLoaded receives a texture, so a slot never
        // shows a stale picture from earlier data.
        Picture.gameObject.SetActive(false);

        DefaultPicture.SetActive(isActive);
        Rank.gameObject.SetActive(isActive);
        Name.gameObject.SetActive(isActive);
        Score.gameObject.SetActive(isActive);
    }

    // make sure that we unsubscribe from the load event when this object is destroyed
    private void OnDestroy()
    {
        UnsubscribeLoadEvent();
    }

    // stop listening for photo loading events
    private void UnsubscribeLoadEvent()
    {
        if (ScoreData != null)
        {
            ScoreData.Player.LoadPlayerPhotoFinished -= p_OnPhotoLoaded;
        }
    }

    // start listening for photo loading events
    private void SubscribeLoadEvent()
    {
        if (ScoreData != null)
        {
            // Clear first in case this is also the first time we attempting to subscribe.
            ScoreData.Player.LoadPlayerPhotoFinished -= p_OnPhotoLoaded;

            ScoreData.Player.LoadPlayerPhotoFinished += p_OnPhotoLoaded;
        }
    }

    // The ScoreData property maintains a reference to the score object that this slot is displaying, so that
    // if we load a player photo, we can update the Picture texture to depict the photo that is loaded.
    private IGBLeaderboardScore ScoreData
    {
        get;
        set;
    }

    // populate this slot with data from the provided object
    public void SetFromData(IGBLeaderboardScore data, float maxFieldWidth)
    {
        // Unsubscribe from the previous player before swapping ScoreData, or a late photo from the
        // old row would be drawn into this one.
        UnsubscribeLoadEvent();
        ScoreData = data;
        SubscribeLoadEvent();

        bool DidSetDataFromValidObject = (data != null);
        SetDefaults(DidSetDataFromValidObject);
        // Highlight only when there is data and it belongs to the local player; a null row is
        // never highlighted.
        LocalPlayerHighlight.SetActive(DidSetDataFromValidObject && data.Player.IsLocalPlayer);

        // make sure that any scale changes are undone
        Picture.transform.localScale = new Vector3(1f, 1f, 1f);

        if (DidSetDataFromValidObject)
        {
            Rank.SetTextAndTruncate(ToOrdinal(data.Rank), maxFieldWidth, true);
            Name.SetTextAndTruncate(data.Player.DisplayName, maxFieldWidth, true);

            // Don't remove a trailing period if our score already has one.
            Score.SetTextAndTruncate(data.FormattedValue, maxFieldWidth, false);

            if (data.Player is GBFakePlayer)
            {
                // Fake players carry their own photo object, so no load event is wanted for them.
                UnsubscribeLoadEvent();
                GBFakePlayer fakePlayer = data.Player as GBFakePlayer;
                
                // Attach the fake player's photo to the picture box.
                fakePlayer.AltPhoto.transform.parent = Picture.gameObject.transform.parent;
                fakePlayer.AltPhoto.transform.position = Picture.gameObject.transform.position;
                fakePlayer.AltPhoto.transform.rotation = Picture.gameObject.transform.rotation;
                fakePlayer.AltPhoto.transform.localScale = Picture.gameObject.transform.localScale;

                // Activate the new photo, and deactivate the old placeholders.
                fakePlayer.AltPhoto.SetActive(true);
                Picture.gameObject.SetActive(false);
                DefaultPicture.SetActive(false);
            }
            else
            {
                // The result arrives through p_OnPhotoLoaded, which was subscribed above before
                // this call.
                data.Player.LoadPlayerPhoto();
            }
        }
    }

    // handle the event fired when a photo is loaded
    private void p_OnPhotoLoaded(IGBPlayer player, GBGameServicesError error)
    {
        // One-shot handler: it detaches itself whatever the outcome.
        UnsubscribeLoadEvent();

        IGBLeaderboardScore score = ScoreData;
        if (error != null)
        {
            GB.LogWarning(error.ToString());
        }
        else if (score == null)
        {
            GB.LogWarning("Expected to have non-null score data");
        }
        else if (score.Player.Photo != null)
        {
            Picture.gameObject.SetActive(true);
            Picture.Initialize();
            DefaultPicture.SetActive(false);

            // The frame size is captured once, before any photo is applied, so later photos scale
            // against the original frame rather than the previous photo's bounds.
            Bounds bounds = PictureStartingBounds ?? (PictureStartingBounds = Picture.gameObject.GetBounds()).Value;

            // set the texture for the picture based on the loaded player photo
            Rect finalSpriteRect = new Rect(0f, 0f, score.Player.Photo.width, score.Player.Photo.height);
            // Maps the photo's width onto the frame width, e.g. a 128 px photo in a frame 2 units
            // wide gives 64 pixels per unit.
            float pixelsPerUnit = score.Player.Photo.width / bounds.size.x;

            Picture.SetRenderSprite(
                Sprite.Create(score.Player.Photo, finalSpriteRect, new Vector2(0.5f, 0.5f), pixelsPerUnit));
            
            // make sure the photo is scaled to fit within the bounds of the frame in width and height
            Vector3 loadedSize = Picture.gameObject.GetBounds().size;
            Vector3 boundsSize = bounds.size;
            Vector3 finalSpriteScale = Picture.transform.localScale;
            // Width and height are corrected separately, so a non-square photo is stretched to
            // fill the frame instead of keeping its aspect ratio.
            if (boundsSize.x != loadedSize.x)
            {
                finalSpriteScale.x = boundsSize.x / loadedSize.x;
            }
            if (boundsSize.y != loadedSize.y)
            {
                finalSpriteScale.y = boundsSize.y / loadedSize.y;
            }
            Picture.transform.localScale = finalSpriteScale;
        }
    }

    // figure out the text to display for a rank number
    private string ToOrdinal(int num)
    {
        // Zero and negative ranks are shown as plain numbers with no suffix.
        if (num <= 0) return num.ToString();

        // 11, 12 and 13 (also 111, 212 and so on) take "th" even though they end in 1, 2 or 3.
        switch (num % 100)
        {
            case 11:
            case 12:
            case 13:
                return num + "th";
        }

        // Otherwise the last digit decides: 21 gives "21st", 102 gives "102nd", 45 gives "45th".
        switch (num % 10)
        {
            case 1:
                return num + "st";
            case 2:
                return num + "nd";
            case 3:
                return num + "rd";
            default:
                return num + "th";
        }
    }
}

} // namespace DorriNix
