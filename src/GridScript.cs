/*
 * Fills a grid with each photo in the ModelWedding folder under persistent data, the name
 * GameManager.OnPhoto passes to NativeToolkit.SaveScreenshot. Start lists the files and starts one
 * LoadPhoto coroutine per file. Each successful load becomes a sprite on a new copy of Images
 * under Grid.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using System;
public class GridScript : MonoBehaviour
{
    public Vector2 LastPos1 = new Vector2(-150f, 200f);
    public Vector2 LastPos2 = new Vector2(150f, 200f);

    public GameObject Grid;
    string abc;
    public GameObject Images;
    public Image abcd;
    public Sprite Spr;
    public float LastPos;
    public float Pos;
    int count;
    int One, two;
    void Start()
    {
        string strFileName = string.Empty;
        String FilePath = Application.persistentDataPath + "/ModelWedding/";

        DirectoryInfo DIinfo = new DirectoryInfo(FilePath);

        try
        {
            // If the folder does not exist yet, GetFiles throws DirectoryNotFoundException, which
            // the catch logs, leaving the grid empty.
            FileInfo[] fileInfos = DIinfo.GetFiles();

            for (int i = 0; i < fileInfos.Length; i++)
            {
                strFileName = fileInfos[i].Name;

                WWW www = new WWW("file://" + Application.persistentDataPath + "/ModelWedding/" + strFileName);
                StartCoroutine(LoadPhoto(www));
            }
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
    }
    IEnumerator LoadPhoto(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            count++;
            Debug.Log("OK - CountTime");
            Texture2D texture = www.texture;
            // Uses the full texture rect with a centred pivot at 100 pixels per unit, so a 640x480
            // photo gives a 6.4 by 4.8 unit sprite.
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100.0f);
            var tile = Instantiate(Images, Grid.transform);

            tile.transform.localScale = Vector3.one;
            tile.GetComponent<Image>().sprite = sprite;
        }
        else
        {
            Debug.Log("ERROR");
        }
        www.Dispose();
    }
    void Update()
    {
        // GetKeyUp, as GameManager reads it, so the release does not send the player on home.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel(1);
        }
    }
}
