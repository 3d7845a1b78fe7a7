/*
 * Shows and hides a ruby purchase list made of GUITexture children of this object, picking the set
 * of children by Version.LANGUAGE_ID. Open and Close each branch on that ID to a per-language pair
 * of methods. The Korean and English pairs touch buy buttons, ruby images and list backgrounds 1
 * to 4; the Japanese pair touches 1 to 6. Each pair sets the window's own texture first, then
 * every buy button and the close button (texture plus MyGUIBtn.SetBtnEnable), then the images and
 * backgrounds, all to the same flag. Awake hides everything first, so the list stays hidden until
 * Open is called.
 */
using UnityEngine;

public class BuyRubyListWindow : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Hides the window and every child of the current language set at load, so nothing of the
		// list shows until Open; it uses LANGUAGE_ID as it stands when Awake runs.
		this.Close();
	}
	
    //창을 연다.
	public void Open()
	{	
        //2012.10.18 뷰티 로컬라이징 작업[1]
        //한국어 -> 한국어
        if (Version.LANGUAGE_ID == (int)Version.eLanguage.KOREA)
        {
            // Only these three IDs are handled; with any other LANGUAGE_ID, Open does nothing and
            // the window keeps its current state. Close reads the ID again on its own, so it must
            // not change between the two calls: a window opened by the Japanese branch and closed
            // by the Korean one would keep btn_buy_5, btn_buy_6, ruby_5, ruby_6 and their
            // backgrounds shown.
            this.OpenKR();
        }
        //일본어 버전이면 일본어창을 열기
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.JAPAN)
        {
            this.OpenJP();
        }
        //영어 버전이면 영어창을 열기
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH)
        {
            this.OpenENG();
        }
	}
	
	//창을 닫는다.
	public void Close()
	{	
		//2012.10.18 뷰티 로컬라이징 작업[2]
        //한국어 -> 한국어
        if (Version.LANGUAGE_ID == (int)Version.eLanguage.KOREA)
        {
            // Mirrors Open branch for branch, so any language branch added to Open needs its match
            // here or the window cannot be hidden in that language.
            this.CloseKR();
        }
        //일본어 버전이면 일본어창을 닫기
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.JAPAN)
        {
            this.CloseJP();
        }
        //영어 버전이면 영어창을 닫기
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH)
        {
            this.CloseENG();
        }
	}

    //한국어창을 연다.
    void OpenKR()
    {
        //창 오픈
        transform.guiTexture.enabled = true;
        //버튼 오픈
        MyGUIBtn myGUIBtn = null;

        // FindChild looks up a child by name and gives null when none matches, so every name used
        // here must exist under this object and carry a GUITexture, or the property access fails.
        transform.FindChild("btn_buy_1").guiTexture.enabled = true;
        // A button needs both steps: the texture flag decides whether it is drawn, and its
        // MyGUIBtn gets the same flag separately through SetBtnEnable. GetComponent by string name
        // with an as cast gives null if the child has no MyGUIBtn, and the call below would then
        // fail.
        myGUIBtn = transform.FindChild("btn_buy_1").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);

        transform.FindChild("btn_buy_2").guiTexture.enabled = true;
        myGUIBtn = transform.FindChild("btn_buy_2").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);

        transform.FindChild("btn_buy_3").guiTexture.enabled = true;
        myGUIBtn = transform.FindChild("btn_buy_3").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);

        transform.FindChild("btn_buy_4").guiTexture.enabled = true;
        myGUIBtn = transform.FindChild("btn_buy_4").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);

        // The close button is handled like the buy buttons in every language branch, so an opened
        // window offers a way to call Close.
        transform.FindChild("btn_close").guiTexture.enabled = true;
        myGUIBtn = transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);

        //이미지 오픈
        transform.FindChild("ruby_1").guiTexture.enabled = true;
        // Each ruby image pairs by number with a list background and a buy button; this set has
        // four rows.
        transform.FindChild("ruby_2").guiTexture.enabled = true;
        transform.FindChild("ruby_3").guiTexture.enabled = true;
        transform.FindChild("ruby_4").guiTexture.enabled = true;
        transform.FindChild("ruby_list_bg1").guiTexture.enabled = true;
        transform.FindChild("ruby_list_bg2").guiTexture.enabled = true;
        transform.FindChild("ruby_list_bg3").guiTexture.enabled = true;
        transform.FindChild("ruby_list_bg4").guiTexture.enabled = true;
    }

    //한국어창을 닫는다.
    void CloseKR()
    {
        //창 닫기
        transform.guiTexture.enabled = false;
        //버튼 닫기
        MyGUIBtn myGUIBtn = null;

        // Uses the same names in the same order as OpenKR with the flag false; a child added to
        // one method must be added to the other, or it stays shown after Close.
        transform.FindChild("btn_buy_1").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_buy_1").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);

        transform.FindChild("btn_buy_2").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_buy_2").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);

        transform.FindChild("btn_buy_3").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_buy_3").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);

        transform.FindChild("btn_buy_4").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_buy_4").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);

        // Disabling the close button here means the window cannot be closed again by it until the
        // next Open.
        transform.FindChild("btn_close").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);

        //이미지 닫기
        transform.FindChild("ruby_1").guiTexture.enabled = false;
        transform.FindChild("ruby_2").guiTexture.enabled = false;
        transform.FindChild("ruby_3").guiTexture.enabled = false;
        transform.FindChild("ruby_4").guiTexture.enabled = false;
        transform.FindChild("ruby_list_bg1").guiTexture.enabled = false;
        transform.FindChild("ruby_list_bg2").guiTexture.enabled = false;
        transform.FindChild("ruby_list_bg3").guiTexture.enabled = false;
        transform.FindChild("ruby_list_bg4").guiTexture.enabled = false;
    }
    
    //일본어창을 연다.
    void OpenJP()
    {
        //창 오픈
        transform.guiTexture.enabled = true;
        //버튼 오픈
        MyGUIBtn myGUIBtn = null;
        
        // The Japanese window has six rows instead of four, so the scene must also carry
        // btn_buy_5, btn_buy_6, ruby_5, ruby_6, ruby_list_bg5 and ruby_list_bg6 as children; the
        // other language branches never touch these.
        transform.FindChild("btn_buy_1").guiTexture.enabled = true;
        myGUIBtn = transform.FindChild("btn_buy_1").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);
        
        transform.FindChild("btn_buy_2").guiTexture.enabled = true;
        myGUIBtn = transform.FindChild("btn_buy_2").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);
        
        transform.FindChild("btn_buy_3").guiTexture.enabled = true;
        myGUIBtn = transform.FindChild("btn_buy_3").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);
        
        transform.FindChild("btn_buy_4").guiTexture.enabled = true;
        myGUIBtn = transform.FindChild("btn_buy_4").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);
        
        // Rows 5 and 6 exist only in this branch and in CloseJP.
        transform.FindChild("btn_buy_5").guiTexture.enabled = true;
        myGUIBtn = transform.FindChild("btn_buy_5").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);
        
        transform.FindChild("btn_buy_6").guiTexture.enabled = true;
        myGUIBtn = transform.FindChild("btn_buy_6").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);
        
        transform.FindChild("btn_close").guiTexture.enabled = true;
        myGUIBtn = transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);
        
        //이미지 오픈
        transform.FindChild("ruby_1").guiTexture.enabled = true;
        // Ruby images 1 to 6 pair by number with buy buttons 1 to 6 shown above.
        transform.FindChild("ruby_2").guiTexture.enabled = true;
        transform.FindChild("ruby_3").guiTexture.enabled = true;
        transform.FindChild("ruby_4").guiTexture.enabled = true;
        transform.FindChild("ruby_5").guiTexture.enabled = true;
        transform.FindChild("ruby_6").guiTexture.enabled = true;
        transform.FindChild("ruby_list_bg1").guiTexture.enabled = true;
        transform.FindChild("ruby_list_bg2").guiTexture.enabled = true;
        transform.FindChild("ruby_list_bg3").guiTexture.enabled = true;
        transform.FindChild("ruby_list_bg4").guiTexture.enabled = true;
        // Backgrounds 5 and 6 finish the two extra rows; with fewer children under the object
        // these lookups would return null.
        transform.FindChild("ruby_list_bg5").guiTexture.enabled = true;
        transform.FindChild("ruby_list_bg6").guiTexture.enabled = true;
    }
    
    //일본어창을 닫는다.
    void CloseJP()
    {
        //창 닫기
        transform.guiTexture.enabled = false;
        //버튼 닫기
        MyGUIBtn myGUIBtn = null;
        
        // Same names and order as OpenJP with the flag false, including rows 5 and 6, so CloseJP
        // hides everything OpenJP showed.
        transform.FindChild("btn_buy_1").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_buy_1").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);
        
        transform.FindChild("btn_buy_2").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_buy_2").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);
        
        transform.FindChild("btn_buy_3").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_buy_3").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);
        
        transform.FindChild("btn_buy_4").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_buy_4").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);
        
        // Rows 5 and 6 are hidden only here; Close under any other language leaves them as they
        // were.
        transform.FindChild("btn_buy_5").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_buy_5").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);
        
        transform.FindChild("btn_buy_6").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_buy_6").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);
        
        transform.FindChild("btn_close").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);
        
        //이미지 닫기
        transform.FindChild("ruby_1").guiTexture.enabled = false;
        transform.FindChild("ruby_2").guiTexture.enabled = false;
        transform.FindChild("ruby_3").guiTexture.enabled = false;
        transform.FindChild("ruby_4").guiTexture.enabled = false;
        // Ruby images 5 and 6 must be cleared here, matching the extra rows enabled in OpenJP.
        transform.FindChild("ruby_5").guiTexture.enabled = false;
        transform.FindChild("ruby_6").guiTexture.enabled = false;
        transform.FindChild("ruby_list_bg1").guiTexture.enabled = false;
        transform.FindChild("ruby_list_bg2").guiTexture.enabled = false;
        transform.FindChild("ruby_list_bg3").guiTexture.enabled = false;
        transform.FindChild("ruby_list_bg4").guiTexture.enabled = false;
        transform.FindChild("ruby_list_bg5").guiTexture.enabled = false;
        transform.FindChild("ruby_list_bg6").guiTexture.enabled = false;
    }
    
    //영어창을 연다.
    void OpenENG()
    {
        //창 오픈
        transform.guiTexture.enabled = true;
        //버튼 오픈
        MyGUIBtn myGUIBtn = null;
        
        // Names exactly the same children as OpenKR, four rows plus the close button, so the
        // Korean and English windows share one layout of child names.
        transform.FindChild("btn_buy_1").guiTexture.enabled = true;
        myGUIBtn = transform.FindChild("btn_buy_1").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);
        
        transform.FindChild("btn_buy_2").guiTexture.enabled = true;
        myGUIBtn = transform.FindChild("btn_buy_2").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);
        
        transform.FindChild("btn_buy_3").guiTexture.enabled = true;
        myGUIBtn = transform.FindChild("btn_buy_3").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);
        
        transform.FindChild("btn_buy_4").guiTexture.enabled = true;
        myGUIBtn = transform.FindChild("btn_buy_4").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);
        
        // As in the other branches, the close button is enabled together with the buy buttons so
        // the list can be dismissed.
        transform.FindChild("btn_close").guiTexture.enabled = true;
        myGUIBtn = transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(true);
        
        //이미지 오픈
        transform.FindChild("ruby_1").guiTexture.enabled = true;
        // Only images and backgrounds 1 to 4 are shown; any fifth or sixth row placed under the
        // object stays as it was.
        transform.FindChild("ruby_2").guiTexture.enabled = true;
        transform.FindChild("ruby_3").guiTexture.enabled = true;
        transform.FindChild("ruby_4").guiTexture.enabled = true;
        transform.FindChild("ruby_list_bg1").guiTexture.enabled = true;
        transform.FindChild("ruby_list_bg2").guiTexture.enabled = true;
        transform.FindChild("ruby_list_bg3").guiTexture.enabled = true;
        transform.FindChild("ruby_list_bg4").guiTexture.enabled = true;
    }
    
    //영어창을 닫는다.
    void CloseENG()
    {
        //창 닫기
        transform.guiTexture.enabled = false;
        //버튼 닫기
        MyGUIBtn myGUIBtn = null;
        
        // Same names and order as OpenENG with the flag false.
        transform.FindChild("btn_buy_1").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_buy_1").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);
        
        transform.FindChild("btn_buy_2").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_buy_2").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);
        
        transform.FindChild("btn_buy_3").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_buy_3").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);
        
        transform.FindChild("btn_buy_4").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_buy_4").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);
        
        transform.FindChild("btn_close").guiTexture.enabled = false;
        myGUIBtn = transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable(false);
        
        //이미지 닫기
        transform.FindChild("ruby_1").guiTexture.enabled = false;
        // The final steps clear the images and backgrounds, matching the last block of OpenENG.
        transform.FindChild("ruby_2").guiTexture.enabled = false;
        transform.FindChild("ruby_3").guiTexture.enabled = false;
        transform.FindChild("ruby_4").guiTexture.enabled = false;
        transform.FindChild("ruby_list_bg1").guiTexture.enabled = false;
        transform.FindChild("ruby_list_bg2").guiTexture.enabled = false;
        transform.FindChild("ruby_list_bg3").guiTexture.enabled = false;
        transform.FindChild("ruby_list_bg4").guiTexture.enabled = false;
    }
}
