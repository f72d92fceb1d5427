/*
 * Shows one app tile: sets the name at once, then downloads imageurl in a coroutine onto the
 * button; tapping opens bundle's store page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Item : MonoBehaviour {

    public Text nameText;
    public RawImage buttonImage;
    public string imageurl;
    public string bundle;
    public string name;  

    void Start ()
    {
        StartCoroutine(StartLoading());
    }

    IEnumerator StartLoading()
    {
        nameText.text = name;
        WWW www = new WWW(imageurl);
        yield return www;

        buttonImage.texture = www.texture;

    }
    public void OpenAppUrl()
    {
        Application.OpenURL("market://details?id=" + bundle);
    }

	
}
