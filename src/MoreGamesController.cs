/*
 * Builds a paged list of other apps from a JSON array fetched at start, six tiles per page, each
 * tile loading its own image. Update tracks the scroll position in xValue for Next, which steps
 * one page forward and wraps to the first. Skip hides the list and turns on Cardboard VR play.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MoreGamesController : MonoBehaviour {

    public GameObject panelPrefab;
    public GameObject itemPrefab;

	public GameObject gameMenu;
	public GameObject CardBoard_qimia;


    public ScrollRect myScrollRect;
    public Transform Content;

	string url = "http://selbeza.example/selbeza_apps/get.php";
    string json;

    int panelCount,itemCount;
    public float nextStep;
    public float xValue;

	public GameObject Pricel_on;


	void Start ()
	
	{
        StartCoroutine(StartAppDownload());
        
	}
	


    IEnumerator StartAppDownload()
    {
        WWW www = new WWW(url);
        yield return www;

        json = www.text;
        JsonData data =  JsonMapper.ToObject(json);
        itemCount = data.Count;
        // Pages needed at six per page: 14 items give 3 pages and a nextStep of 0.5, the
        // normalized gap between page starts; one or zero pages give a step of 1.
        panelCount = Mathf.CeilToInt(itemCount / 6.0f);

        nextStep = panelCount > 1 ? 1.0f / (panelCount - 1) : 1;

        for (int i = 0; i < panelCount; i++)
        {
            GameObject newPanel = Instantiate(panelPrefab);
            newPanel.transform.SetParent(Content, false);

            // itemCount counts down per tile, so full pages get six and the last page gets the
            // rest: 6, 6, 2 for 14.
            int k = Mathf.Min(itemCount, 6);
            for (int j = 0; j < k; j++)
            {
                GameObject newItem = Instantiate(itemPrefab);
                newItem.transform.SetParent(newPanel.transform, false);

                Item newItemScript = newItem.GetComponent<Item>();


                newItemScript.name = data[i * 6 + j]["name"].ToString();
                newItemScript.imageurl = data[i * 6 + j]["image"].ToString();
                newItemScript.bundle = data[i * 6 + j]["bundle"].ToString();

                itemCount--;
            }
        }
    }
	public void Skip(){
		gameObject.SetActive (false);
		Pricel_on.SetActive (true);
		CardBoard_qimia.GetComponent<Cardboard> ().VRModeEnabled = true;
		CardBoard_qimia.GetComponent<Cardboard> ().TapIsTrigger = true;
		if (gameMenu) {
			gameMenu.SetActive (true);		
		}
			
	}


    void Update()
    {
        xValue = Mathf.Clamp01(myScrollRect.normalizedPosition.x);
    }

    public  void Next()
    {
        if (xValue > 0.99f)
        {
            xValue = 0;
            myScrollRect.normalizedPosition = new Vector2(xValue, 0);
        }
        else
        {
            // Snaps down to the current page start and adds one step: at 0.3 with step 0.5,
            // (int)0.6 is 0, giving 0.5.
            xValue = (int)(Mathf.Clamp01(myScrollRect.normalizedPosition.x) / nextStep) * nextStep + nextStep;
            myScrollRect.normalizedPosition = new Vector2(xValue, 0);
        }
    }
}
