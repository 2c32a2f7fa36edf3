/*
 * Provides share content from a paged set of ShareImage pages. The PageView reports the visible
 * page index, and SaveImage writes that page to a file. SetInfo puts one generated QR code and a
 * remotely loaded avatar on every page.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

public class TabShareImages : MonoBehaviour, IShareContent
{
    private int _crtImageIdx = -1;
    private ShareImage[] _shareImages;

    void Start()
    {
        var pageView = transform.GetComponent<PageView>();
        pageView.OnPageChanged = OnPageChanged;
        // The handler is set before PageTo(0) so the first page can be recorded; the ShareImage
        // list is filled afterwards.
        pageView.PageTo(0);
        
        var scrollView = transform.GetComponent<ScrollRect>();
        _shareImages = scrollView.content.GetComponentsInChildren<ShareImage>();
    }

    private void OnPageChanged(int idx)
    {
        _crtImageIdx = idx;
    }

    public void SaveImage(string path)
    {
        // Nothing is saved until a page change has been reported.
        if (_crtImageIdx == -1)
        {
            return;
        }
        _shareImages[_crtImageIdx].SaveToFile(path);
    }

    public void SetInfo(string avatarUrl, string shareUrl)
    {
        // Before Start has run there are no pages, so the call does nothing.
        if (_shareImages == null)
        {
            return;
        }
        if (shareUrl != null && shareUrl != "")
        {
            // One sprite is made and shared by all pages; a null or empty shareUrl leaves their QR
            // codes unchanged.
            var qrcode = QrcodeUtils.MakeQrcodeSprite(shareUrl, 256, 256);
            foreach (var img in _shareImages)
            {
                img.SetQrcode(qrcode);
            }
        }
        
        SentManager.GetInstance().LoadImageByURL(avatarUrl, sp =>
        {
            // The avatar arrives in a callback, and a null sprite leaves the avatars as they were.
            if (sp == null)
            {
                return;
            }
            
            foreach (var img in _shareImages)
            {
                img.SetAvatar(sp);
            }
        });
    }
}
