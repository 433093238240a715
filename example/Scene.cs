/*
 * Makes the in-memory level: Build creates the camera object that also carries the player's
 * components and fills their fields with named empty objects, styles, textures and sound clips,
 * Gun gives each gun the lengths of its two animations, and Aim swaps the one target in front of
 * that camera. Every GameObject made here joins PlayerLoop.scene as it is constructed, so a second
 * Build needs PlayerLoop.Clear first, as Program and the tests do.
 */
using UnityEngine;
/// <summary>
/// The level as Unity would load it: the camera with the player's scripts, the guns, the prefabs
/// and the GUI skin, wired as the Inspector wires them. The example and the tests both build it here.
/// </summary>
public class Scene
{
    /// <summary>
    /// Null until the first Aim; the next Aim takes it out of the scene without destroying it.
    /// </summary>
    public static GameObject aimed;
    public static PlayerRotation Build()
    {
        GameObject eye = new GameObject("Main Camera") { tag = "MainCamera" };
        eye.AddComponent<Camera>();
        PlayerProperties properties = eye.AddComponent<PlayerProperties>();
        properties.GunTT = Gun("Pistol", "TTFire", 0.2f, "TTReload", 1f, true);
        properties.GunMachine = Gun("MachineGun", "Fire", 0.15f, "Reload", 2f, false);
        properties.RL = new GameObject("RocketLauncher") { activeSelf = false };
        PlayerRotation player = eye.AddComponent<PlayerRotation>();
        player.character = eye.AddComponent<CharacterController>();
        player.SPlayerProperties = properties;
        player.cameraPos = eye;
        player.gunFireFlamePos = eye;
        player.gunFireFlame = new GameObject("FireFlame");
        player.rlRocket = new GameObject("Rocket");
        player.rlRocket.AddComponent<Rigidbody>();
        player.prefebRLPartical = new GameObject("RocketParticle") { activeSelf = false };
        player.prefebFireEffect = new GameObject("FireEffect");
        player.prefebMetal = new GameObject("Metal");
        player.prefebWood = new GameObject("Wood");
        player.prefebTerrain = new GameObject("TerrainDust");
        player.prefabExplosion = new GameObject("Explosion");
        player.guiSkin = new GUISkin { customStyles = new[] { new GUIStyle(), new GUIStyle(), new GUIStyle() } };
        player.texPause = new GUIStyle();
        player.texSnipper = new GUIStyle();
        player.texRL = new GUIStyle();
        player.texSecGun = new GUIStyle();
        player.texDifGun = new GUIStyle();
        player.texResume = new GUIStyle();
        player.texRestart = new GUIStyle();
        player.texMenu = new GUIStyle();
        // Sized from Screen.width and Screen.height, which must be set before Build.
        player.snipper = new Texture2D(Screen.width, Screen.height) { name = "snipper" };
        player.ReloadSound = new AudioClip { name = "Reload" };
        player.FireSound = new AudioClip { name = "Fire" };
        player.TTFireSound = new AudioClip { name = "TTFire" };
        player.EmptyBurstSound = new AudioClip { name = "EmptyBurst" };
        player.RLFireSound = new AudioClip { name = "RLFire" };
        player.woodSound = new AudioClip { name = "Wood" };
        player.metalSound = new AudioClip { name = "Metal" };
        return player;
    }
    public static GameObject Gun(string name, string fire, float fireLength, string reload, float reloadLength, bool shown)
    {
        GameObject gun = new GameObject(name) { activeSelf = shown };
        Animation animation = gun.AddComponent<Animation>();
        // The indexer creates each state on first use; a clip not named here has length 0 and is
        // never reported as playing.
        animation[fire].length = fireLength;
        animation[reload].length = reloadLength;
        return gun;
    }
    /// <summary>
    /// Puts one object of that tag 10 units straight ahead, where the crosshair points, in place
    /// of the last one aimed at.
    /// </summary>
    public static GameObject Aim(string tag)
    {
        PlayerLoop.scene.Remove(aimed);
        // The Heli tag gets the name a helicopter clone would have, while the tag stays Heli.
        aimed = new GameObject(tag == "Heli" ? "Apache(Clone)" : tag) { tag = tag };
        Transform eye = Camera.main.transform;
        // With the camera at the origin and unrotated this is (0, 0, 10); the radius-1 collider
        // then meets a forward ray 9 units out.
        aimed.transform.position = eye.position + eye.TransformDirection(new Vector3(0, 0, 10));
        aimed.AddComponent<Collider>().radius = 1;
        if (tag == "Enemy1")
        {
            aimed.AddComponent<Animation>();
            // Two health, so the tests' bullets need two hits to kill it.
            aimed.AddComponent<EnemyBulletRotate>().health = 2;
        }
        if (tag == "Heli")
        {
            aimed.AddComponent<AudioSource>();
        }
        return aimed;
    }
}
