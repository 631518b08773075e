/*
 * Share button set by three flags: Facebook, Twitter and Google, checked in that order, and only
 * the first true flag is used. If the user is logged in to that provider, it captures a render of
 * Camera3d and posts through the Soomla Profile API. Otherwise it only starts a login with no
 * callback, so the user must click again to post.
 */
using UnityEngine;
using Soomla.Profile;

public class UIButtonSocialShare : MonoBehaviour {
  public Camera Camera3d;
  public bool Facebook;
  public bool Twitter;
  public bool GPlus;

  public void HandleClick() {
    Texture2D screenShot;
    if (Facebook) {
      if (SoomlaProfile.IsLoggedIn(Provider.FACEBOOK)) {
        screenShot = GetScreenShot();
        SoomlaProfile.UploadImage(Provider.FACEBOOK, "My basket rocks! :p", "hood_hoops_brag.png", screenShot, "", null);
      }
      else {
        SoomlaProfile.Login(Provider.FACEBOOK, "", null);
      }
    }
    else if (Twitter) {
      if (SoomlaProfile.IsLoggedIn(Provider.TWITTER)) {
        screenShot = GetScreenShot();
        SoomlaProfile.UpdateStory(Provider.TWITTER, "Hood Hoops rocks! :p", "", "", "", "https://play.google.com/store/apps/details?id=com.SysaRio.HoodHoops", "", "", null);
        Destroy(screenShot);
      }
      else {
        SoomlaProfile.Login(Provider.TWITTER, "", null);
      }
    }
    else if (GPlus) {
      if (SoomlaProfile.IsLoggedIn(Provider.GOOGLE)) {
        screenShot = GetScreenShot();
        SoomlaProfile.UpdateStory(Provider.GOOGLE, "Hood Hoops rocks! :p", "", "", "", "https://play.google.com/store/apps/details?id=com.SysaRio.HoodHoops", "", "", null);
        Destroy(screenShot);
      }
      else {
        SoomlaProfile.Login(Provider.GOOGLE, "", null);
      }
    }
  }

  /// <summary>
  /// Renders Camera3d off screen at a fixed 1440x1920 into a temporary RenderTexture and reads it
  /// into an RGB24 texture. It then round-trips the image through PNG bytes into a fresh texture.
  /// The camera target and the active RenderTexture are reset, so later rendering goes back to the
  /// screen.
  /// </summary>
  private Texture2D GetScreenShot() {
    RenderTexture rt = new RenderTexture(1440, 1920, 24);
    Camera3d.targetTexture = rt;
    Texture2D image = new Texture2D(1440, 1920, TextureFormat.RGB24, false);

    Camera3d.Render();
    RenderTexture.active = rt;
    image.ReadPixels(new Rect(0, 0, 1440, 1920), 0, 0);
    Camera3d.targetTexture = null;
    RenderTexture.active = null;
    Destroy(rt);

    byte[] bytes = image.EncodeToPNG();
    Destroy(image);

    Texture2D retTexture = new Texture2D(1440, 1920);
    retTexture.LoadImage(bytes);
    return retTexture;
  }
}
