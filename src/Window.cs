/*
 * Represents one house window that Init sets by a type code. A 3 lights a fire, a 1 shows smoke, a
 * 2 shows a personage with the given skin calling for help, and any other value leaves the window
 * empty. Each frame a burning window shrinks its fire while the active hose's water point is
 * within one unit. When the size reaches zero, it reports to FireLocation, spawns the effect
 * prefab and stops burning.
 */
using OBTAVEL;
using OBTAVEL.Audio;
using Spine.Unity;
using UnityEngine;

public class Window : MonoBehaviour {
    public bool fire_t;
    public bool personage_t;
    public bool smoke_t;
    public int number;
    public GameObject smoke;
    public SkeletonAnimation personage;
    public Fire fire;
    int numParam;

    [System.Serializable]
    public struct Fire {
        public GameObject fireGameObject;
        public ParticleSystem fire;
        public ParticleSystem smoke;
        public ParticleSystem blik;

        [Header("=== parameters ===")]
        public float fireSizeDefault;
        public float sizeSmokeDefault;
        public float sizeGlowDefault;
    }

    public bool Fire_t {
        get {
            return fire_t;
        }

        set {
            fire_t = value;
        }
    }

    public bool Personage_t {
        get {
            return personage_t;
        }

        set {
            personage_t = value;
        }
    }

    public SkeletonAnimation PersonageAnimation {
        get {
            return personage;
        }
    }

    public Transform PersonageTransform {
        get {
            return personage.gameObject.transform;
        }
    }


    public void Init(int numPar, string nameSkin) {
        fire_t = false;
        personage_t = false;
        smoke_t = false;
        fire.fireGameObject.SetActive(false);
        smoke.SetActive(false);
        personage.gameObject.SetActive(false);
        numParam = numPar;
        if (numPar == 3) {
            fire.fireGameObject.SetActive(true);
            fire.fire.startSize = 1.14f;
            fire.smoke.startSize = 1.46f;
            fire_t = true;
        } else {
            if (numPar == 1) {
                smoke.SetActive(true);
                smoke_t = true;
            }
            if (numPar == 2) {
                personage_t = true;
                personage.gameObject.transform.localPosition = new Vector3(0.02f, -0.654f, 1.0f);
                personage.initialSkinName = nameSkin;
                personage.gameObject.SetActive(true);

                // Random.Range(0, 10) yields 0 to 9, so HelpR and HelpL each get five of the ten
                // values; the random delay of up to one second makes start times differ between
                // windows.
                int rand = Random.Range(0, 10);
                if (rand % 2 == 0) {
                    personage.state.AddAnimation(0, "HelpR", true, Random.Range(0f, 1f));
                } else {
                    personage.state.AddAnimation(0, "HelpL", true, Random.Range(0f, 1f));
                }
            }
        }
    }

    private void Update() {
        Vector2 thisPos = gameObject.transform.position;
        Vector2 hosePos = FireLocation.Instance.hose.PointWater.position;

        if (fire_t && Vector2.Distance(thisPos, hosePos) < 1.0f && FireLocation.Instance.hose.IsActive) {
            if (fire.fire.startSize > 0f) {
                // Shrinks by 0.2 per second, so from the 1.14 set in Init it takes about 5.7
                // seconds of steady spraying.
                fire.fire.startSize -= 0.2f * Time.deltaTime;
                fire.smoke.startSize -= 0.2f * Time.deltaTime;
            } else {
                FireLocation.Instance.AddAchievement(false, true);
                fire.smoke.startSize = 0.0f;
                Instantiate(FireLocation.Instance.PrefabFX, gameObject.transform.position, Quaternion.identity);
                Debug.Log("Excellent");
                fire_t = false;
            }
        }
    }

    //Если меняем состояние окна со спрайта на машину
    public void WindowTap() {
        FireLocation.Instance.TapToWindow(this);
    }
}
