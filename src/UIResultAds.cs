/*
 * Shows a column of recommended-app icons on the result screen, fetched from the game's ads API.
 * Start launches the JSON request, which stores each ad's url and title in parallel lists. A
 * separate coroutine per ad downloads its icon and builds a clickable button named with the ad's
 * index. A click parses that index back out of the button name to open the matching URL and log a
 * page view. If the request reports an error, the whole object is hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIResultAds : MonoBehaviour {

    private string m_url;
    private bool m_requested;

    [SerializeField]
    private GameObject m_LinkButtonPrefab;
    [SerializeField]
    private Vector2 m_IconSize;
    private static readonly string ICON_PREFIX = "AdsIcon_";

    private Transform m_SpriteBg;
    private Shader m_IconShader;
    [SerializeField]
    private int m_ShowCount = 3;

    private List<string> m_urlList = new List<string>();
    private List<string> m_titleList = new List<string>();

	void Start ()
    {
        if (m_requested) { return; }

        m_SpriteBg = transform.FindChild("Sprite (BackGround)");
        m_IconShader = Shader.Find("Unlit/Transparent Colored");

        StartCoroutine(requestJSON());
    }

    IEnumerator requestJSON() {
        m_url = Property.ApiUrl + "ads/recommendations?app="+ Property.BundleIdentifier + "&market=" + GameControllerBase.MarketName();

        WWW www = new WWW(m_url);
        yield return www;
    
        if (!string.IsNullOrEmpty(www.text)) {
            m_requested = true;

            IDictionary jsonData = (IDictionary)MiniJSON.Json.Deserialize(www.text);

            if (jsonData["ads"] != null) {
                int index = 0;
                IList ads = (IList)jsonData["ads"];
                foreach (IDictionary ad in ads) {
                    m_urlList.Add((string)ad["url"]);
                    m_titleList.Add((string)ad["title"]);
                    // The URL and title are stored before the icon loads, so list positions still
                    // match index when an icon download fails and no button is made.
                    StartCoroutine(requestImage((string)ad["icon"], (string)ad["title"], index, true));
                    index++;
                    // Stops after m_ShowCount ads, so the lists and the button indices both cover
                    // 0 to m_ShowCount-1.
                    if (m_ShowCount == index) { break; }
                }
            }
        }

        if (www.error != null) {
            gameObject.SetActive(false);
        }
    }

    IEnumerator requestImage(string iconurl, string title, int index, bool isNew) {
        WWW www = new WWW(iconurl);
        yield return www;

        Texture2D tex = www.texture;

        if (tex != null) {
            /// 8x8は取得に失敗した時のダミー画像（1x1だとサイズ変更が有効になるので変な溝ができてしまうので。)
            if (tex.width == 8 && tex.height == 8) {
                www.Dispose();
                yield break;
            }

            GameObject button = Instantiate(m_LinkButtonPrefab) as GameObject;
            Transform trans	 = button.transform;
            trans.parent	 = this.transform;
            trans.name       = ICON_PREFIX + index;
            trans.localScale = m_IconSize;
            // Icons are spaced evenly over the background's height, then shifted up by 50. With a
            // height of 600 and m_ShowCount 3, indices 0, 1 and 2 land at y = -100, 50 and 200.
            trans.localPosition = new Vector3(
				0f,
				m_SpriteBg.localScale.y * -0.5f + ((index + 1) * m_SpriteBg.localScale.y / (m_ShowCount + 1)) + 50,
				-1f
			);

            Material material = new Material(m_IconShader);
            material.mainTexture = tex;
            button.GetComponent<UITexture>().material = material;
            button.GetComponentInChildren<TextMesh>().text = title;

            TweenScale tweenScale = button.GetComponent<TweenScale>();
            tweenScale.duration = 1.0f;
            tweenScale.from     = m_IconSize;
            tweenScale.to       = m_IconSize * 1.05f;
            tweenScale.Play(true);

            UIButtonMessage buttonMessage = button.GetComponent<UIButtonMessage>();
            if (buttonMessage != null) {
                buttonMessage.target = this.gameObject;
                buttonMessage.trigger = UIButtonMessage.Trigger.OnClick;
            }
        }
        www.Dispose();
    }

    public void OnButtonPressed( GameObject Icon ) {
        // Button names are ICON_PREFIX plus the index, so AdsIcon_2 gives 2. A name in any other
        // form makes int.Parse throw.
        int index = int.Parse( Icon.name.Replace( ICON_PREFIX, string.Empty ) );

        Application.OpenURL( m_urlList[index] );

        Native.TrackPageView( "/result_ad/" + m_titleList[index] );
    }
}
