/*
 * Shows a promotion banner. Awake downloads a comma-separated record from promourl, and if it has
 * at least three fields they become the id, the link and the image address. Unless the PlayerPrefs
 * value under that id is 1, LoadImg fetches the image into a texture sized to the Image's rect and
 * activates the first child. GoDownload stores 1 and opens the link, so the banner stays hidden
 * afterwards. Close stores 2, which does not stop the banner from showing again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PromoLoader : MonoBehaviour {

    string rateurl, id, imgurl;

    [SerializeField]
    string promourl;

    [SerializeField]
    Image img;

    void Awake()
    {
        StartCoroutine(LoadPromo());
    }

    public void Close()
    {
        PlayerPrefs.SetInt(id, 2);
        Destroy(gameObject);
    }

    public void GoDownload()
    {

        PlayerPrefs.SetInt(id, 1);
        Application.OpenURL(rateurl);
        Destroy(gameObject);

    }

	IEnumerator LoadPromo()
    {
        WWW promo_get = new WWW(promourl);
        yield return promo_get;

        if (promo_get.error != null)
        {
        }
        else
        {
            string[] fields = promo_get.text.Split(new char[] { ',' });
            if (fields.Length >= 3)
            {
                id = fields[0];
                rateurl = fields[1];
                imgurl = fields[2];

                if (PlayerPrefs.GetInt(id, 0) != 1)
                {
                    StartCoroutine("LoadImg");
                }
            }
        }
    }

    IEnumerator LoadImg()
    {
        Texture2D texture = new Texture2D((int)img.GetComponent<RectTransform>().rect.width, (int)img.GetComponent<RectTransform>().rect.height);
        WWW www = new WWW(imgurl);
        yield return www;

        // A failed download shows no banner.
        if (www.error != null)
            yield break;

        www.LoadImageIntoTexture(texture);
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2());
        img.sprite = sprite;
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }
}
