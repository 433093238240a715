/*
 * Runs the player's weapons and touch HUD in a Unity shooter. Start sizes the layout from the
 * screen height and loads the button textures. Each OnGUI pass then draws the crosshair, scope,
 * weapon buttons, ammo counts, health bar and the pause or game-over panels, and checks touches
 * against the fire area to start CameraJerk. CameraJerk spends ammo for the selected weapon, plays
 * its animation and sound, starts checkHit to raycast from the screen centre, and calls
 * ReloadWeapon when the magazine runs out. SelWeapon must be set before changeWeapon is called,
 * because changeWeapon shows only the matching gun object. The static isPause is set by Escape,
 * the pause button and death, and it stops both Update and the game controls.
 */
using System.Collections;
using UnityEngine;
[System.Serializable]
[UnityEngine.RequireComponent(typeof(CharacterController))]
public class PlayerRotation : MonoBehaviour
{
    public GameObject prefebFireEffect;
    public GameObject prefebMetal;
    public GameObject prefebWood;
    public GameObject prefebTerrain;
    public GameObject rlRocket;
    public GameObject prefebRLPartical;
    public GameObject gunFireFlamePos;
    public GameObject gunFireFlame;
    /// <summary>
    /// Holds the last rocket created by CameraJerk; checkHit copies it when it starts, so its
    /// delayed Destroy removes that shot's rocket.
    /// </summary>
    private GameObject firedRocket;
    public GameObject prefabExplosion;
    public GameObject enemyRegdollPrefab;
    public GameObject enemyFirePos;
    private Vector2 touchDeltaPosition;
    public object y;
    public object x;
    public float speed = 0.8f;
    public int enemyPower = 2;
    /// <summary>
    /// Machine-gun magazine: each shot in CameraJerk takes one round, and ReloadWeapon refills it
    /// to 30.
    /// </summary>
    public int playerGunBurst = 30;
    /// <summary>
    /// Pistol (WEAPON_TT) magazine: each shot takes one round, and ReloadWeapon refills it to 8.
    /// </summary>
    public int DplayerGunBurst = 8;
    /// <summary>
    /// Rockets loaded in the launcher, 0 or 1; CameraJerk empties it on a launch and ReloadWeapon
    /// sets it back to 1.
    /// </summary>
    public int rlGunBurst = 1;
    /// <summary>
    /// Whole-second Time.time value before which the machine gun can't fire and the scope can't
    /// toggle; for example, a reload at Time.time 12.7 stores 16.
    /// </summary>
    public int timeReload;
    public int DtimeReload;
    /// <summary>
    /// Shared cooldown stamp for pistol shots, rocket launches and the empty-click sound, truncated
    /// to an int; for example, a pistol shot at 7.6 stores int(8.1) = 8.
    /// </summary>
    public int DFireTime;
    /// <summary>
    /// Machine-gun reserve, shown as playerGunBurst/countReload; each reload subtracts 30, so the
    /// default 90 covers three reloads.
    /// </summary>
    public int countReload = 90;
    /// <summary>
    /// Rockets left; the launcher button selects the launcher only while this is above zero.
    /// </summary>
    public int counterRL = 2;
    public RaycastHit hit;
    public bool isLog;
    [System.NonSerialized]
    public static bool isSnipper;
    [System.NonSerialized]
    public static bool isPause;
    public bool isRL;
    public bool isReloadSec;
    public bool isReloadDef;
    public bool isReloadRL;
    [System.NonSerialized]
    public static bool isRocketFire;
    [System.NonSerialized]
    public static float rotationSpeed = 130f;
    /// <summary>
    /// Per-pass flag for the fire button's look: the touch loop clears it, the pressed texture is
    /// drawn, and it is set back to true.
    /// </summary>
    public bool istexFire = true;
    /// <summary>
    /// Lets the ad be shown only once per pause; Resume, Restart and Menu re-arm it.
    /// </summary>
    public bool isAdsPause = true;
    public Texture snipper;
    public GUIText uiText;
    public PlayerProperties SPlayerProperties;
    public AudioClip ReloadSound;
    public AudioClip FireSound;
    public AudioClip TTFireSound;
    public AudioClip EmptyBurstSound;
    public AudioClip RLFireSound;
    public AudioClip woodSound;
    public AudioClip metalSound;
    public AnimationClip aniFire;
    public AnimationClip aniReload;
    public AnimationClip aniGetHit;
    /// <summary>
    /// Screen size captured when the component is created; square buttons are scaled by SH alone so
    /// they keep their shape.
    /// </summary>
    private float SW = Screen.width;
    private float SH = Screen.height;
    public GUISkin guiSkin;
    public GUIStyle texPause;
    private Texture texFire;
    private Texture texFire1;
    public GUIStyle texSnipper;
    public GUIStyle texRL;
    public GUIStyle texSecGun;
    public GUIStyle texDifGun;
    public Texture targetPointer;
    private Texture clockBG;
    private Texture clockFG;
    public GUIStyle texResume;
    public GUIStyle texRestart;
    public GUIStyle texMenu;
    private Texture texBG;
    public Texture texBGPause;
    public Texture texBGOver;
    public float clockFGMaxWidth;
    /// <summary>
    /// Starts at 100; the health bar uses it over 100 when playerHealth is exactly 5000, and
    /// otherwise copies playerHealth into it.
    /// </summary>
    public float currentHealth;
    private object startTime;
    /// <summary>
    /// Health bar frame rectangle, computed from SH in Start.
    /// </summary>
    private int btnHealthX;
    private int btnHealthY;
    private int btnHealthWidth;
    private int btnHealthHeight;
    public GameObject cameraPos;
    public Vector3 cameraVec;
    /// <summary>
    /// Weapon ids compared with SelWeapon; a SelWeapon of 0 matches none of them, so changeWeapon
    /// hides every gun.
    /// </summary>
    public int WEAPON_TT = 1;
    public int WEAPON_GUN = 2;
    public int WEAPON_RL = 3;
    public int SelWeapon = 1;
    /// <summary>
    /// Touch positions start at the bottom-left, so y = SH - 0.9·SH puts this area 0.1·SH above the
    /// bottom edge, about where OnGUI draws the fire texture 0.7·SH down from the top in GUI
    /// coordinates.
    /// </summary>
    private Rect rectFire;
    public CharacterController character;
    public AnimationClip Die;
    /// <summary>
    /// Sets up the layout, the starting weapon and the HUD sizes once, before the first frame.
    /// </summary>
    public virtual void Start()
    {
        SelWeapon = WEAPON_TT;
        rectFire = new Rect(SW - SH * 0.237f, SH - SH * 0.9f, SH * 0.216f, SH * 0.216f);
        cameraVec = cameraPos.transform.position;
        SPlayerProperties.loadPlayerProperties();
        // Must run before clockFG.width is read below, because clockFG is set only in
        // loadResources.
        loadResources();
        startTime = 10f;
        clockFGMaxWidth = clockFG.width;
        currentHealth = 100;
        btnHealthWidth = ((int)(SH * 0.332f));
        btnHealthHeight = ((int)(SH * 0.043f));
        btnHealthX = ((int)(SH * 0.02f));
        btnHealthY = ((int)(SH * 0.02f));
        // Font sizes follow the screen: on a 1080-pixel-high screen, style 0 gets int(37.8) = 37
        // and style 1 gets 59, while style 2 scales with the width.
        guiSkin.customStyles[0].fontSize = ((int)(SH * 0.035f));
        guiSkin.customStyles[1].fontSize = ((int)(SH * 0.055f));
        guiSkin.customStyles[2].fontSize = ((int)(SW * 0.05f));
        // These flags are static and keep their values across level loads, so they are reset here.
        isPause = false;
        isSnipper = false;
        AdsManager.HideBannerBC();
    }
    /// <summary>
    /// Loads textures from a Resources folder by name. Most button styles use the plain image for
    /// normal and the "1" image for hover and active; the pause button uses one image for all three
    /// states.
    /// </summary>
    public virtual void loadResources()
    {
        texPause.normal.background=((Texture2D)Resources.Load("texPause"));
        texPause.hover.background=((Texture2D)Resources.Load("texPause"));
        texPause.active.background=((Texture2D)Resources.Load("texPause"));
        texFire=((Texture)Resources.Load("texFire", typeof(Texture)));
        texFire1=((Texture)Resources.Load("texFire1", typeof(Texture)));
        texSnipper.normal.background=((Texture2D)Resources.Load("texSnipper"));
        texSnipper.hover.background=((Texture2D)Resources.Load("texSnipper1"));
        texSnipper.active.background=((Texture2D)Resources.Load("texSnipper1"));
        texRL.normal.background=((Texture2D)Resources.Load("texRL"));
        texRL.hover.background=((Texture2D)Resources.Load("texRL1"));
        texRL.active.background=((Texture2D)Resources.Load("texRL1"));
        texSecGun.normal.background=((Texture2D)Resources.Load("texSecGun"));
        texSecGun.hover.background=((Texture2D)Resources.Load("texSecGun1"));
        texSecGun.active.background=((Texture2D)Resources.Load("texSecGun1"));
        texDifGun.normal.background=((Texture2D)Resources.Load("texDifGun"));
        texDifGun.hover.background=((Texture2D)Resources.Load("texDifGun1"));
        texDifGun.active.background=((Texture2D)Resources.Load("texDifGun1"));
        targetPointer=((Texture)Resources.Load("cursor", typeof(Texture)));
        clockBG=((Texture)Resources.Load("clockBG", typeof(Texture)));
        clockFG=((Texture)Resources.Load("clockFG", typeof(Texture)));
        texResume.normal.background=((Texture2D)Resources.Load("texResume"));
        texResume.hover.background=((Texture2D)Resources.Load("texResume1"));
        texResume.active.background=((Texture2D)Resources.Load("texResume1"));
        texRestart.normal.background=((Texture2D)Resources.Load("texRestart"));
        texRestart.hover.background=((Texture2D)Resources.Load("texRestart1"));
        texRestart.active.background=((Texture2D)Resources.Load("texRestart1"));
        texMenu.normal.background=((Texture2D)Resources.Load("texMenu"));
        texMenu.hover.background=((Texture2D)Resources.Load("texMenu1"));
        texMenu.active.background=((Texture2D)Resources.Load("texMenu1"));
        // Overwrites the inspector values of these two public fields with the loaded backgrounds.
        texBGPause=((Texture)Resources.Load("game-paused-bg", typeof(Texture)));
        texBGOver=((Texture)Resources.Load("game-over-bg", typeof(Texture)));
    }
    /// <summary>
    /// Once per frame, handles the Escape key, puts the character back at its standing height and
    /// checks for death.
    /// </summary>
    public virtual void Update()
    {
        Transform camera = GameObject.Find("Main Camera").transform;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            isPause = true;
            // Shows the banner and the ad only on the first pause, until Resume or a level load
            // re-arms isAdsPause.
            if (isAdsPause)
            {
                AdsManager.ShowBannerBC();
                AdsManager.ShowAd();
                isAdsPause = false;
            }
        }
        if (isPause)
        {
            return;
        }
        // While the machine gun is idle, the character's height goes back to the camera height
        // saved in Start, which undoes the 0.05 lift that each machine-gun shot adds in
        // CameraJerk.
        if (!SPlayerProperties.GunMachine.GetComponent<Animation>().isPlaying && SelWeapon == WEAPON_GUN)
        {
            Vector3 position = character.transform.position;
            position.y = cameraVec.y;
            character.transform.position = position;
        }
        // On death, SelWeapon 0 makes changeWeapon hide all guns; isPause then makes the next
        // frames return early, so this block runs once.
        if (SPlayerProperties.playerHealth <= 0)
        {
            SelWeapon = 0;
            changeWeapon();
            isPause = true;
            AdsManager.ShowBannerBC();
            AdsManager.ShowAd();
        }
    }
    /// <summary>
    /// Unity may call this several times per frame, once for each GUI event, so the touch loop
    /// below can run more than once in a frame; the cooldowns and isPlaying checks limit how often
    /// shots fire.
    /// </summary>
    public virtual void OnGUI()
    {
        GUI.skin = guiSkin;
        if (SPlayerProperties.playerHealth > 0 && !isSnipper)
        {
            // The crosshair is drawn at half its texture size, near the screen centre.
            GUI.DrawTexture(new Rect(SW / 2 - targetPointer.width / 3.7f, SH / 2 - targetPointer.height / 3.4f, targetPointer.width / 2, targetPointer.height / 2), targetPointer);
        }
        // The game-over panel is drawn whether or not the game is paused.
        if (SPlayerProperties.playerHealth <= 0)
        {
            GUI.DrawTexture(new Rect(SW * 0.2f, SH * 0.2f, SW * 0.6f, SH * 0.6f), texBGOver);
            if (GUI.Button(new Rect(SW * 0.27f, SH * 0.5f, SW * 0.13f, SH * 0.13f), string.Empty, texRestart))
            {
                // Starts the device activity indicator before the level loads; build index 1 is
                // used for texRestart and 0 for texMenu.
                StartCoroutine(				Load());
                Application.LoadLevel(1);
                AdsManager.HideBannerBC();
            }
            if (GUI.Button(new Rect(SW * 0.6f, SH * 0.5f, SW * 0.13f, SH * 0.13f), string.Empty, texMenu))
            {
                StartCoroutine(				Load());
                Application.LoadLevel(0);
            }
        }
        if (!isPause)
        {
            // Keeps the helicopter's audio in line with the "SoundOn" preference, which is stored
            // as the string "True" or "False"; any other value leaves the audio as it is.
            if (GameObject.Find("Apache(Clone)") && !GameObject.Find("Apache(Clone)").GetComponent<AudioSource>().enabled && PlayerPrefs.GetString("SoundOn") == "True")
            {
                GameObject.Find("Apache(Clone)").GetComponent<AudioSource>().enabled = true;
            }
            if (PlayerPrefs.GetString("SoundOn") == "False" && GameObject.Find("Apache(Clone)"))
            {
                GameObject.Find("Apache(Clone)").GetComponent<AudioSource>().enabled = false;
            }
            if (isSnipper)
            {
                // The Camera must be on the same GameObject as this component.
                GetComponent<Camera>().fieldOfView = 10;
                GUI.DrawTexture(new Rect(0, 0, SW, SH), snipper, ScaleMode.StretchToFill);
            }
            else
            {
                GetComponent<Camera>().fieldOfView = 40;
            }
            if (GUI.Button(new Rect(SW - SH * 0.146f, SH * 0.401f, SH * 0.128f, SH * 0.128f), string.Empty, texSnipper))
            {
                // The scope toggles only after a machine-gun reload is over, and it also switches
                // to the machine gun.
                if (!(Time.time <= timeReload))
                {
                    isSnipper = !isSnipper;
                    SelWeapon = WEAPON_GUN;
                    changeWeapon();
                }
            }
            int i = 0;
            // Each touch overwrites istexFire, so the pressed texture depends on the last touch in
            // the list, while any touch inside rectFire can fire.
            for (; i < Input.touchCount ; i++)
            {
                if (rectFire.Contains(Input.GetTouch(i).position) && Input.touchCount > 0)
                {
                    istexFire = false;
					if(SelWeapon == WEAPON_TT)
					{
						// CameraJerk applies the pistol's DFireTime cooldown itself, so this check
						// only gates on ammo and on the fire animation.
						if(DtimeReload >= 0 && DplayerGunBurst > 0 && !SPlayerProperties.GunTT.GetComponent<Animation>().isPlaying)
						{
							StartCoroutine(CameraJerk());
						}
					}
                    if (SelWeapon == WEAPON_GUN)
                    {
                        // StartCoroutine runs CameraJerk up to its first yield at once, so the
                        // Fire animation is already playing on the next pass; this limits the
                        // machine gun to one shot per animation. The muzzle flame is removed after
                        // 0.1 s.
                        if (!(Time.time <= timeReload) && countReload >= 0 && playerGunBurst > 0 && !SPlayerProperties.GunMachine.GetComponent<Animation>().isPlaying)
                        {
                            GameObject fireFlame = (GameObject)Instantiate(gunFireFlame, gunFireFlamePos.transform.position, gunFireFlamePos.transform.rotation);
                            Destroy(fireFlame, 0.1f);
                            StartCoroutine(CameraJerk());
                        }
                        // With an empty magazine, the empty click plays at most about once a
                        // second through DFireTime.
                        if (playerGunBurst <= 0 && !(Time.time <= DFireTime))
                        {
                            DFireTime = ((int)(Time.time + 1));
                            if (PlayerPrefs.GetString("SoundOn") == "True")
                            {
                                AudioSource.PlayClipAtPoint(EmptyBurstSound, transform.position);
                            }
                        }
                    }
                    if (SelWeapon == WEAPON_RL)
                    {
                        if (counterRL <= 0 && !(Time.time <= DFireTime))
                        {
                            DFireTime = ((int)(Time.time + 1));
                            if (PlayerPrefs.GetString("SoundOn") == "True")
                            {
                                AudioSource.PlayClipAtPoint(EmptyBurstSound, transform.position);
                            }
                        }
                        else
                        {
                            // Rocket launches are spaced by DFireTime, about one second apart.
                            if (!(Time.time <= DFireTime))
                            {
                                DFireTime = ((int)(Time.time + 1));
                                StartCoroutine(CameraJerk());
                            }
                        }
                    }
                }
                else
                {
                    istexFire = true;
                }
            }
            if (!istexFire)
            {
                istexFire = true;
                // The pressed fire texture is drawn 20 pixels larger and moved up and left by 5
                // pixels, so it appears to grow over the normal one.
                GUI.DrawTexture(new Rect(SW - SH * 0.237f - 5, SH * 0.7f - 5, SH * 0.236f, SH * 0.236f), texFire1);
            }
            else
            {
                GUI.DrawTexture(new Rect(SW - SH * 0.237f, SH * 0.7f, SH * 0.216f, SH * 0.216f), texFire);
            }
            if (GUI.Button(new Rect(SH * 0.02f, SH * 0.133f, SH * 0.23f, SH * 0.116f), string.Empty, texRL))
            {
                if (counterRL > 0)
                {
                    SelWeapon = WEAPON_RL;
                    changeWeapon();
                }
            }
            GUI.Label(new Rect(SH * 0.14f, SH * 0.215f, SH * 0.25f, SH * 0.25f), counterRL + "/10", guiSkin.customStyles[0]);
            if (GUI.Button(new Rect(SH * 0.02f, SH * 0.302f, SH * 0.23f, SH * 0.116f), string.Empty, texSecGun))
            {
                SelWeapon = WEAPON_GUN;
                changeWeapon();
            }
            GUI.Label(new Rect(SH * 0.095f, SH * 0.385f, SH * 0.25f, SH * 0.25f), playerGunBurst + "/" + countReload, guiSkin.customStyles[0]);
            if (GUI.Button(new Rect(SH * 0.02f, SH * 0.472f, SH * 0.23f, SH * 0.116f), string.Empty, texDifGun))
            {
                SelWeapon = WEAPON_TT;
                changeWeapon();
            }
            GUI.Label(new Rect(SH * 0.15f, SH * 0.535f, SH * 0.25f, SH * 0.25f), DplayerGunBurst + "/", guiSkin.customStyles[0]);
            GUI.Label(new Rect(SH * 0.205f, SH * 0.535f, SH * 0.25f, SH * 0.25f), "...", guiSkin.customStyles[1]);
        }
        // For example, with SH = 1080, btnHealthWidth is 358, and playerHealth 1500 gives
        // 1500/3000 × 358 / 1.18 ≈ 151.7 pixels.
        float width;
        if (SPlayerProperties.playerHealth == 5000)
        {
            width = currentHealth / 100 * btnHealthWidth / 1.18f;
        }
        else
        {
            currentHealth = ((float)SPlayerProperties.playerHealth);
            width = currentHealth / 3000 * btnHealthWidth / 1.18f;
        }
        // The fill is drawn before the frame so the frame covers it; its height works out to -0.6
        // × btnHealthHeight.
        GUI.DrawTexture(new Rect(SH * 0.059f, btnHealthY + btnHealthY * 1.8f, width, btnHealthHeight - btnHealthHeight * 1.6f), clockFG);
        GUI.DrawTexture(new Rect(((float)btnHealthX), ((float)btnHealthY), ((float)btnHealthWidth), ((float)btnHealthHeight)), clockBG);
        // The pause button shows only while the player is alive and not paused.
        if (SPlayerProperties.playerHealth > 0 && !isPause && GUI.Button(new Rect(SW - SH * 0.119f, SH * 0.02f, SH * 0.108f, SH * 0.108f), string.Empty, texPause))
        {
            isPause = true;
            if (isAdsPause)
            {
                AdsManager.ShowBannerBC();
                AdsManager.ShowAd();
                isAdsPause = false;
            }
        }
        // The pause panel doesn't appear on death, where the game-over panel is shown, or once
        // CharacterEnemyAI.isCheckPointsClear is set.
        if (isPause && SPlayerProperties.playerHealth > 0 && !CharacterEnemyAI.isCheckPointsClear)
        {
            if (GameObject.Find("Apache(Clone)"))
            {
                GameObject.Find("Apache(Clone)").GetComponent<AudioSource>().enabled = false;
            }
            guiSkin.horizontalSlider.fixedWidth = ((float)btnHealthWidth);
            guiSkin.horizontalSlider.fixedHeight = ((float)btnHealthHeight);
            guiSkin.horizontalSliderThumb.fixedWidth = btnHealthWidth * 0.1f;
            guiSkin.horizontalSliderThumb.fixedHeight = ((float)btnHealthHeight);
            GUI.DrawTexture(new Rect(SW * 0.2f, SH * 0.2f, SW * 0.6f, SH * 0.6f), texBGPause);
            if (GUI.Button(new Rect(SW * 0.375f, SH * 0.42f, SW * 0.24f, SH * 0.13f), string.Empty, texResume))
            {
                // Resuming re-arms the ad for the next pause and hides the banner.
                isPause = false;
                isAdsPause = true;
                AdsManager.HideBannerBC();
            }
            if (GUI.Button(new Rect(SW * 0.27f, SH * 0.6f, SW * 0.13f, SH * 0.13f), string.Empty, texRestart))
            {
                StartCoroutine(				Load());
                // isPause is static, so it is cleared before the level loads; Start clears it
                // again.
                isPause = false;
                Application.LoadLevel(1);
                isAdsPause = true;
                AdsManager.HideBannerBC();
            }
            if (GUI.Button(new Rect(SW * 0.6f, SH * 0.6f, SW * 0.13f, SH * 0.13f), string.Empty, texMenu))
            {
                StartCoroutine(				Load());
                isPause = false;
                Application.LoadLevel(0);
                isAdsPause = true;
            }
        }
    }
	/// <summary>
	/// Fires one shot of the selected weapon. Its only yield is the one-second rocket reload wait,
	/// so the gun and pistol branches finish at once when started.
	/// </summary>
	public virtual IEnumerator CameraJerk()
	{
	    if (SelWeapon == WEAPON_GUN)
	    {
	        SPlayerProperties.GunMachine.GetComponent<Animation>().Play("Fire");
	        if (PlayerPrefs.GetString("SoundOn") == "True")
	        {
	            AudioSource.PlayClipAtPoint(FireSound, transform.position);
	        }
	        // The 0.05 lift sets the character just above this transform for a small kick, and
	        // Update resets the height once the animation ends.
	        if (playerGunBurst > 0)
	        {
	            playerGunBurst--;
	            StartCoroutine(			checkHit());
	            Vector3 position = character.transform.position;
	            position.y = transform.position.y + 0.05f;
	            character.transform.position = position;
	        }
	        // Automatic reload once the magazine is empty and reserve remains; for example, the
	        // 30th shot with countReload 90 reloads and leaves 60.
	        if (!(Time.time <= timeReload) && playerGunBurst <= 0 && countReload > 0)
	        {
	            ReloadWeapon();
	        }
	    }
	    if (SelWeapon == WEAPON_TT && !(Time.time <= DFireTime))
	    {
	        DFireTime = 
	        ((int)(Time.time + 0.5f));
	        if (DplayerGunBurst > 0)
	        {
	            SPlayerProperties.GunTT.GetComponent<Animation>().Play("TTFire");
	            if (PlayerPrefs.GetString("SoundOn") == "True")
	            {
	                
	                AudioSource.PlayClipAtPoint(TTFireSound, transform.position);
	            }
	            StartCoroutine(			checkHit());
	            Vector3 position = character.transform.position;
	            position.y = transform.position.y + 0.5f;
	            character.transform.position = position;
	            DplayerGunBurst--;
	        }
	        // The pistol reloads whenever its magazine is empty, with no reserve count, which the
	        // HUD shows as "...".
	        if (DplayerGunBurst <= 0)
	        {
	            ReloadWeapon();
	        }
	    }
	    if (SelWeapon == WEAPON_RL)
	    {
	        // The rocket is cloned at the launcher model's own pose and pushed with a force of
	        // 5000 along this object's forward axis.
	        counterRL--;
	        prefebRLPartical.gameObject.SetActive(true);
	        firedRocket = (GameObject)Instantiate(rlRocket, rlRocket.transform.position, rlRocket.transform.rotation);
	        firedRocket.GetComponent<Rigidbody>().AddForce(transform.TransformDirection(new Vector3(0, 0, 5000)));
	        if (rlGunBurst > 0)
	        {
	            StartCoroutine(			checkHit());
	            if (PlayerPrefs.GetString("SoundOn") == "True")
	            {
	                AudioSource.PlayClipAtPoint(RLFireSound, transform.position);
	            }
	            Vector3 position = character.transform.position;
	            position.y = transform.position.y + 0.05f;
	            character.transform.position = position;
	            rlGunBurst--;
	        }
	        if (rlGunBurst <= 0)
	        {
	            // The rocket model on the launcher is hidden for one second to show the reload,
	            // then shown again, and the launch particle shows for that second. The check below
	            // keeps the model hidden for good when no rockets are left.
	            rlRocket.gameObject.SetActive(false);
	            ReloadWeapon();
	            yield return new WaitForSeconds(1);
	            prefebRLPartical.gameObject.SetActive(false);
	            rlRocket.gameObject.SetActive(true);
	        }
	        if (counterRL == 0)
	        {
	            rlRocket.gameObject.SetActive(false);
	        }
	    }
	}
	/// <summary>
	/// Refills the selected weapon. Its callers check whether a reload is needed; this method
	/// doesn't.
	/// </summary>
	public virtual void ReloadWeapon()
	{
	    if (SelWeapon == WEAPON_GUN)
	    {
	        if (PlayerPrefs.GetString("SoundOn") == "True")
	        {
	            AudioSource.PlayClipAtPoint(ReloadSound, transform.position);
	        }
	        SPlayerProperties.GunMachine.GetComponent<Animation>().Play("Reload");
	        // Locks firing and the scope for about four seconds, using the same whole-second
	        // truncation as timeReload.
	        timeReload = ((int)(Time.time + 4));
	        isReloadSec = true;
	        // The reserve falls by 30 each time and the magazine is refilled to 30: 90, then 60,
	        // 30, 0. After that, CameraJerk's countReload > 0 check stops any further reload.
	        countReload -= 30;
	        playerGunBurst = 30;
	    }
	    if (SelWeapon == WEAPON_TT)
	    {
	        SPlayerProperties.GunTT.GetComponent<Animation>().Play("TTReload");
	        DplayerGunBurst = 8;
	    }
	    if (SelWeapon == WEAPON_RL)
	    {
	        rlGunBurst = 1;
	    }
	}
	/// <summary>
	/// Casts a ray through the viewport centre of Camera.main, the point the crosshair marks, and
	/// reacts by the tag of the collider hit; if nothing is hit, nothing happens.
	/// </summary>
	public virtual IEnumerator checkHit()
	{
	    // The rocket branches wait before they act, and another shot may fire meanwhile, so each
	    // shot keeps its own hit and rocket.
	    RaycastHit hit;
	    GameObject firedRocket = this.firedRocket;
	    Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
	    if (!Physics.Raycast(ray, out hit))
	    {
	        yield break;
	    }
	    // The SelWeapon and tag checks all run before any yield, so the branch is chosen at the
	    // moment of the shot, even if the weapon changes during a wait.
	    if (SelWeapon == WEAPON_GUN || SelWeapon == WEAPON_TT)
	    {
	        if (hit.collider.tag == "Enemy1")
	        {
	            GameObject fireEffect = (GameObject)Instantiate(prefebFireEffect, hit.point, transform.rotation);
	            Destroy(fireEffect, 0.25f);
	            // Enemy1 objects must carry EnemyBulletRotate and Animation components; each
	            // bullet removes one health point.
	            hit.collider.gameObject.GetComponent<EnemyBulletRotate>().health--;
	            hit.collider.gameObject.GetComponent<Animation>().Play("StandingGetHit");
	            if (hit.collider.gameObject.GetComponent<EnemyBulletRotate>().health <= 0)
	            {
	                // Random.Range with int bounds excludes the maximum, so this picks 0 or 1 with
	                // even odds. The death clip gets a higher layer so it overrides the get-hit
	                // clip, and the Destroy delay allows the clip to finish.
	                int randomAnim = UnityEngine.Random.Range(0, 2);
	                if (randomAnim == 1)
	                {
	                    hit.collider.gameObject.GetComponent<Animation>()["Dayingonbelt"].speed = 2;
	                    hit.collider.gameObject.GetComponent<Animation>()["Dayingonbelt"].layer = 2;
	                    hit.collider.gameObject.GetComponent<Animation>().Play("Dayingonbelt");
	                    Destroy(hit.collider.gameObject, 1.5f);
	                }
	                else
	                {
	                    hit.collider.gameObject.GetComponent<Animation>()["Dayingonback"].layer = 3;
	                    hit.collider.gameObject.GetComponent<Animation>().Play("Dayingonback");
	                    Destroy(hit.collider.gameObject, 1);
	                }
	                enemyPower = 2;
	            }
	        }
	        else
	        {
	            if (hit.collider.tag == "Container")
	            {
	                GameObject metalEffect = (GameObject)Instantiate(prefebMetal, hit.point, transform.rotation);
	                if (PlayerPrefs.GetString("SoundOn") == "True")
	                {
	                    AudioSource.PlayClipAtPoint(metalSound, transform.position);
	                }
	                Destroy(metalEffect, 0.25f);
	            }
	            else
	            {
	                if (hit.collider.tag == "Health")
	                {
	                    hit.collider.gameObject.SetActive(false);
	                    // A shot health pickup is hidden and sets health to 3000, which fills the
	                    // bar's 3000 scale.
	                    SPlayerProperties.playerHealth = 3000;
	                }
	                else
	                {
	                    if (hit.collider.tag == "Tower" || hit.collider.tag == "HouseObject")
	                    {
	                        GameObject woodEffect = (GameObject)Instantiate(prefebWood, hit.point, transform.rotation);
	                        Destroy(woodEffect, 0.75f);
	                    }
	                    else
	                    {
	                        // "Untagged" is Unity's default tag, so surfaces without a tag get the
	                        // terrain effect.
	                        if (hit.collider.tag == "Terrain" || hit.collider.tag == "Untagged")
	                        {
	                            GameObject terrainEffect = (GameObject)Instantiate(prefebTerrain, hit.point, transform.rotation);
	                            Destroy(terrainEffect, 0.75f);
	                        }
	                    }
	                }
	            }
	        }
	    }
	    if (SelWeapon == WEAPON_RL)
	    {
	        // Each target waits, so the visible rocket can travel before the explosion appears at
	        // the hit point.
	        GameObject explosion = null;
	        if (hit.collider.tag == "Enemy1" || hit.collider.tag == "MiniTank")
	        {
	            yield return new WaitForSeconds(0.5f);
	            explosion = (GameObject)Instantiate(prefabExplosion, hit.point, transform.rotation);
	            Destroy(explosion, 2);
	            Destroy(firedRocket, 1);
	            Destroy(hit.collider.gameObject);
	        }
	        else
	        {
	            if (hit.collider.tag == "Heli")
	            {
	                yield return new WaitForSeconds(0.5f);
	                explosion = (GameObject)Instantiate(prefabExplosion, hit.point, transform.rotation);
	                Destroy(explosion, 2);
	                Destroy(firedRocket, 1);
	                // Whatever part was hit, the whole helicopter it belongs to is destroyed.
	                GameObject heli = hit.collider.transform.root.gameObject;
	                Destroy(heli);
	            }
	            else
	            {
	                if (hit.collider.tag == "Container")
	                {
	                    yield return new WaitForSeconds(1);
	                    // Container hits wait a full second, and the explosion is placed 10 units
	                    // further along world z.
	                    explosion = (GameObject)Instantiate(prefabExplosion, hit.point + new Vector3(0, 0, 10), transform.rotation);
	                    Destroy(explosion, 2);
	                    Destroy(firedRocket, 1);
	                }
	                else
	                {
	                    if (hit.collider.tag == "Tower" || hit.collider.tag == "Untagged" || hit.collider.tag == "Terrain")
	                    {
	                        yield return new WaitForSeconds(0.5f);
	                        explosion = (GameObject)Instantiate(prefabExplosion, hit.point, transform.rotation);
	                        Destroy(explosion, 2);
	                        Destroy(firedRocket, 1);
	                    }
	                }
	            }
	        }
	    }
	}
	/// <summary>
	/// Hides all three weapons, then shows only the one that matches SelWeapon, so any other value
	/// leaves none shown. The gun and pistol choices are saved to PlayerPrefs as "SelectedGun" 2
	/// and 1; the launcher isn't saved.
	/// </summary>
	public virtual void changeWeapon()
	{
	    SPlayerProperties.GunTT.SetActive(false);
	    SPlayerProperties.GunMachine.SetActive(false);
	    SPlayerProperties.RL.SetActive(false);
	    isRL = false;
	    if (SelWeapon == WEAPON_RL)
	    {
	        isRL = true;
	        SPlayerProperties.RL.SetActive(true);
	    }
	    if (SelWeapon == WEAPON_GUN)
	    {
	        PlayerPrefs.SetInt("SelectedGun", 2);
	        PlayerPrefs.Save();
	        SPlayerProperties.GunMachine.SetActive(true);
	    }
	    if (SelWeapon == WEAPON_TT)
	    {
	        PlayerPrefs.SetInt("SelectedGun", 1);
	        PlayerPrefs.Save();
	        SPlayerProperties.GunTT.SetActive(true);
	    }
	}
    /// <summary>
    /// Shows the handheld device's large activity indicator, then yields once so it can appear
    /// before the caller goes on.
    /// </summary>
    public virtual IEnumerator Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0);
    }
    public virtual void Main()
    {
    }
}
