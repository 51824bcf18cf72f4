/*
 * Drives a dress-up screen where seven picker canvases choose sprites for seven Image layers.
 * Start caches the click AudioSource and records each layer's opening sprite, which OnReset later
 * puts back. The Manu handlers switch which picker is showing, the indexed handlers apply a sprite
 * from the matching list, and OnPhoto hides the listed objects around a screenshot call. Scene
 * changes wait for the click clip to finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
public class GameManager : MonoBehaviour
{
    public GameObject HairCanvas, DressCanvas, FlowerCanvas, GlovesCanvas, ShoesCanvas,jewelleryCanvas,TajCanvas;
    public Image Hair, Dress, Flower, Gloves, Shoes,Jewellery,Taj;
    /// <summary>
    /// Each list is indexed by the int a picker button passes to its handler.
    /// </summary>
    public List<Sprite> HairSprite, DressSprite, FlowerSprite, GlovesSprite, ShoesSprite,jewellerySprite,TajSrite;
    public List<GameObject> Object;
    /// <summary>
    /// Start overwrites these with the sprites the layers show when the scene begins, whatever the
    /// Inspector held.
    /// </summary>
    public Sprite HairSpriteD, DressSpriteD, FlowerSpriteD, GlovesSpriteD, ShoesSpriteD,jewellerySpriteD,TajSriteD;
    AudioSource ClickSound;
    void Start()
    {
        ClickSound = GetComponent<AudioSource>();
        // Music is stored as 1 or 0, so the int becomes full volume or silence. ClickSound's
        // volume is set only here, so it keeps this level for the rest of the scene.
        ClickSound.volume = PlayerPrefs.GetInt("Music");
        HairSpriteD = Hair.sprite;
        DressSpriteD = Dress.sprite;
        FlowerSpriteD = Flower.sprite;
        GlovesSpriteD = Gloves.sprite;
        ShoesSpriteD = Shoes.sprite;
        jewellerySpriteD = Jewellery.sprite;
        TajSriteD = Taj.sprite;
    }
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Leaves for build index 0 at once, without the click delay OnHomeWait uses.
            Application.LoadLevel(0);
        }
    }
    /// <summary>
    /// Restores the opening look, not any earlier choice.
    /// </summary>
    public void OnReset()
    {
        ClickSound.Play();
        Hair.sprite = HairSpriteD;
        Dress.sprite = DressSpriteD;
        Flower.sprite = FlowerSpriteD;
        Gloves.sprite = GlovesSpriteD;
        Shoes.sprite = ShoesSpriteD;
        Jewellery.sprite = jewellerySpriteD;
        Taj.sprite= TajSriteD;
    }
    public void OnGallery()
    {
        ClickSound.Play();
          
        // Invoke by name defers the load until the clip has played: with a 0.3 s clip,
        // OnGalleryWait loads build index 12 0.3 s later. Renaming OnGalleryWait breaks the string
        // without a compile error.
        Invoke("OnGalleryWait", ClickSound.clip.length);
    }
    void OnGalleryWait()
    {
        Application.LoadLevel(12);
    }
    public void OnHome()
    {
        ClickSound.Play();
        Invoke("OnHomeWait", ClickSound.clip.length);
    }
    void OnHomeWait()
    {
        Application.LoadLevel(0);
    }
    public void OnPhoto()
    {
        // The screenshot sound uses the AudioSource on the tiara object, so the music setting is
        // applied to it here rather than through ClickSound.
        Taj.GetComponent<AudioSource>().volume = PlayerPrefs.GetInt("Music");
        Taj.GetComponent<AudioSource>().Play();
        // Hides every listed object before the screenshot call; OnSetActive reactivates all of
        // them after 0.2 s.
        foreach (var item in Object)
        {
            item.SetActive(false);
        }
       
        NativeToolkit.SaveScreenshot("ModelWedding", "ModelWedding", "jpeg", new Rect());
        StartCoroutine(OnSetActive());
    }


    IEnumerator OnSetActive()
    {
        // WaitForSeconds follows Time.timeScale, so with timeScale at 0 the objects would stay
        // hidden.
        yield return new WaitForSeconds(0.2f);
        foreach (var item in Object)
        {
            item.SetActive(true);
        }
    }


    /// <summary>
    /// Each Manu handler turns one picker on and the other six off, and OnClose turns all seven
    /// off; a new category must be added to every one of them.
    /// </summary>
    public void OnHairManu()
    {
        ClickSound.Play();
        HairCanvas.SetActive(true);
        DressCanvas.SetActive(false);
        FlowerCanvas.SetActive(false);
        GlovesCanvas.SetActive(false);
        ShoesCanvas.SetActive(false);
        jewelleryCanvas.SetActive(false);
        TajCanvas.SetActive(false);
    }
    public void OnDressManu()
    {
        ClickSound.Play();
        HairCanvas.SetActive(false);
        DressCanvas.SetActive(true);
        FlowerCanvas.SetActive(false);
        GlovesCanvas.SetActive(false);
        ShoesCanvas.SetActive(false);
        jewelleryCanvas.SetActive(false);
        TajCanvas.SetActive(false);
    }
    public void OnFlowerManu()
    {
        ClickSound.Play();
        HairCanvas.SetActive(false);
        DressCanvas.SetActive(false);
        FlowerCanvas.SetActive(true);
        GlovesCanvas.SetActive(false);
        ShoesCanvas.SetActive(false);
        jewelleryCanvas.SetActive(false);
        TajCanvas.SetActive(false);
    }
    public void OnGlovesManu()
    {
        ClickSound.Play();
        HairCanvas.SetActive(false);
        DressCanvas.SetActive(false);
        FlowerCanvas.SetActive(false);
        GlovesCanvas.SetActive(true);
        ShoesCanvas.SetActive(false);
        jewelleryCanvas.SetActive(false);
        TajCanvas.SetActive(false);
    }
    public void OnShoesManu()
    {
        ClickSound.Play();
        HairCanvas.SetActive(false);
        DressCanvas.SetActive(false);
        FlowerCanvas.SetActive(false);
        GlovesCanvas.SetActive(false);
        ShoesCanvas.SetActive(true);
        jewelleryCanvas.SetActive(false);
        TajCanvas.SetActive(false);
    }
    public void OnJewelleryManu()
    {
        ClickSound.Play();
        HairCanvas.SetActive(false);
        DressCanvas.SetActive(false);
        FlowerCanvas.SetActive(false);
        GlovesCanvas.SetActive(false);
        ShoesCanvas.SetActive(false);
        jewelleryCanvas.SetActive(true);
        TajCanvas.SetActive(false);
    }
    public void OnClose()
    {
        ClickSound.Play();
        HairCanvas.SetActive(false);
        DressCanvas.SetActive(false);
        FlowerCanvas.SetActive(false);
        GlovesCanvas.SetActive(false);
        ShoesCanvas.SetActive(false);
        jewelleryCanvas.SetActive(false);
        TajCanvas.SetActive(false);
    }
    public void OnTajManu()
    {
        ClickSound.Play();
        HairCanvas.SetActive(false);
        DressCanvas.SetActive(false);
        FlowerCanvas.SetActive(false);
        GlovesCanvas.SetActive(false);
        ShoesCanvas.SetActive(false);
        jewelleryCanvas.SetActive(false);
        TajCanvas.SetActive(true);
    }
    /// <summary>
    /// OnHair(2) shows HairSprite[2], the third sprite. An index at or past Count throws
    /// ArgumentOutOfRangeException after the click plays and leaves the sprite unchanged. The other
    /// indexed handlers follow the same rule with their own lists.
    /// </summary>
    public void OnHair(int index)
    {
        ClickSound.Play();
        Hair.sprite = HairSprite[index];
    }
    public void OnDress(int index)
    {
        ClickSound.Play();
        Dress.sprite = DressSprite[index];
    }
    public void OnFlower(int index)
    {
        ClickSound.Play();
        Flower.sprite = FlowerSprite[index];
    }
    public void OnGloves(int index)
    {
        ClickSound.Play();
        Gloves.sprite = GlovesSprite[index];
    }
    public void OnShoes(int index)
    {
        ClickSound.Play();
        Shoes.sprite = ShoesSprite[index];
    }
    public void Onjewellery(int index)
    {
        ClickSound.Play();
        Jewellery.sprite = jewellerySprite[index];
    }
    public void OnTaj(int index)
    {
        ClickSound.Play();
        Taj.sprite = TajSrite[index];
    }
}
