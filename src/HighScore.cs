/*
 * Fills a leaderboard panel each time it is enabled. The nickname field is loaded from
 * SecurePlayerPrefs and child rows not tagged DontDelete are destroyed. GetScores then downloads
 * the list and instantiates one scoreRow per line, highlighting the row whose id matches this
 * device.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HighScore : MonoBehaviour {

    public InputField nickname;
    public GameObject scoreRow;
    public Text loading;

    int gap=60;

	// Use this for initialization
	void OnEnable () {
        nickname.text = SecurePlayerPrefs.GetString("username", string.Empty, Items.KEY);
        print (SecurePlayerPrefs.GetString("username", string.Empty, Items.KEY));

        // Get rid of fake scores

        foreach (Transform row in transform)
        {
            if(row.tag != "DontDelete")
                Destroy(row.gameObject);
        }

        StartCoroutine(GetScores());
	}

    IEnumerator GetScores()
    {
        WWW hs_get = new WWW("http://www.highscores.example/getscore.php");
        yield return hs_get;
        
        // On a failed request nothing is changed, so the loading text stays visible.
        if(hs_get.error != null)
        {
        }
        else
        {

            loading.text = string.Empty;

            // Each line holds the display text and, after a carriage return, a device id. The
            // panel grows to gap times (rows + 1), and rows are placed gap apart going down from
            // the top. With 3 lines the height is 240 and start is 60, so rows sit at y 60, 0 and
            // -60.
            string[] rows = hs_get.text.Split(new char[] {'\n' });
            int numRow = rows.Length;
            RectTransform panel = GetComponent<RectTransform>();
            panel.sizeDelta = new Vector2(panel.sizeDelta.x, gap * (numRow + 1));
            float start = GetComponent<RectTransform>().sizeDelta.y / 2 - gap;
            for(int i = 0; i < numRow; i ++)
            {
                Vector3 pos = new Vector3(5, start - gap * i, 0);
                GameObject rowObj = Instantiate(scoreRow, pos, transform.localRotation) as GameObject;
                rowObj.transform.SetParent(transform, false);

                string[] scoreText = rows[i].Split(new char[] { '\r' });

                if (scoreText.Length > 1 && scoreText[1] == SystemInfo.deviceUniqueIdentifier)
                {
                        rowObj.GetComponentInChildren<Text>().color = Color.yellow;
                }

                rowObj.GetComponentInChildren<Text>().text = scoreText[0];

            }
        }
    }
}
