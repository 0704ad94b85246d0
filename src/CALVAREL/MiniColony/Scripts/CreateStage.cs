/*
 * Builds an endless upward track from stacked stage prefabs and spawns fuel, coins, cars and cops
 * along it. randomStage holds difficulty tiers, each a list of prefab sequences. LevelSetting
 * picks the tier from mapTime, and GenerateNewStage walks the current sequence, placing each new
 * stage stageLength above the previous one. stageTag caps how many stages GenerateNewStage may
 * add; DestroyStage lowers it before asking for a replacement. Timers started in Start drive fuel,
 * coins and the periodic cop stage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CreateStage : MonoBehaviour
{
    public GameObject gamePlayUI;
    private float delayFuel = 30f;
    private float startDelayFuel;
    private bool canSpawnCar;
    private bool canSpawnCop;
    /// <summary>
    /// Count of stages added ahead. GenerateNewStage adds one only while this is 0 or 1, and
    /// SetStageTag gives one back.
    /// </summary>
    private int stageTag;
    public Vector3[] positionFuel;
    /// <summary>
    /// Start calls GenerateNewStage this many times, but the stageTag cap lets only the first two
    /// calls add a stage.
    /// </summary>
    private int numberOfStartStage = 4;
    /// <summary>
    /// GenerateCop clears this and CanCallCop sets it again ten seconds later, so at most one cop
    /// spawns per ten seconds.
    /// </summary>
    private bool callCop = true;
    public float stageLength = 11.3f;
    /// <summary>
    /// Chosen once in Start, so the whole run uses one sprite set from spriteMapList.
    /// </summary>
    private int mapSpriteListIndex;
    private int mapSpriteIndex;
    /// <summary>
    /// Selects a sequence inside the current tier; mapArrayInMapIndex is the position of the next
    /// prefab in that sequence.
    /// </summary>
    private int mapArrayIndex;
    /// <summary>
    /// Difficulty tier in randomStage. GenerateCop also uses it to index randomCop, so randomCop
    /// needs an entry for every tier reached.
    /// </summary>
    private int mapObjListIndex;
    private int mapObjArrayIndex;
    private int mapArrayInMapIndex;
    /// <summary>
    /// LevelSetting compares this with multiples of mapTimeSetting; only Start and SetDirection
    /// write it.
    /// </summary>
    private float mapTime;
    /// <summary>
    /// Tier width: mapTime up to 300 gives tier 0, up to 600 tier 1, up to 900 tier 2, up to 1200
    /// tier 3, and 1500 or more tier 4.
    /// </summary>
    private float mapTimeSetting = 300;
    /// <summary>
    /// Becomes false when GenerateStageCop runs. The next stage GenerateNewStage adds is then a cop
    /// stage, and the flag goes back to true.
    /// </summary>
    private bool StageNormal = true;
    public List<SpriteMap> spriteMapList = new List<SpriteMap>();
    public GameObject firstStage;
    public GameObject[] checkPoint;
    /// <summary>
    /// Difficulty tiers indexed by mapObjListIndex; each MapArrayInMap inside a tier is one ordered
    /// run of prefabs.
    /// </summary>
    public List<MapGameObject> randomStage = new List<MapGameObject>();
    public GameObject[] randomStageCop;
    /// <summary>
    /// The stage added last; each new stage is placed stageLength above it.
    /// </summary>
    private GameObject currentStage;
    private GameObject stageLocatorPrefab;
    public GameObject itemFuel;
    public GameObject itemNOS;
    private GameObject currentFuel;
    public GameObject[] randomCar;
    private GameObject currentCar;
    private GameObject carLocatorPrefab;
    public float carLength;
    public Transform copPosition;
    public GameObject[] randomCop;
    private GameObject currentCop;
    private GameObject copLocatorPrefab;
    public GameObject coin;
    public SoundEffect soundEffect;

    public void CanCallCop()
    {
        this.callCop = true;
    }

    public void CanGenerateCop()
    {
        this.canSpawnCop = true;
    }

    public void CanSpawnCar()
    {
        this.canSpawnCar = true;
    }

    /// <summary>
    /// Spawns a random car prefab at this object's height, in a lane whose x is taken from a random
    /// entry of positionFuel.
    /// </summary>
    public void GenerateCar()
    {
        if (!PlayerMove.gameStop)
        {
            float x = this.positionFuel[UnityEngine.Random.Range(0, this.positionFuel.Length)].x;
            this.carLocatorPrefab = this.randomCar[UnityEngine.Random.Range(0, this.randomCar.Length)];
            this.currentCar = (GameObject) UnityEngine.Object.Instantiate(this.carLocatorPrefab, new Vector3(x, base.gameObject.transform.position.y, 0f), Quaternion.identity);
        }
    }

    /// <summary>
    /// Uses the same lane choice as GenerateCar, but places the coin two units above this object.
    /// </summary>
    public void GenerateCoin()
    {
        if (!PlayerMove.gameStop)
        {
            float x = this.positionFuel[UnityEngine.Random.Range(0, this.positionFuel.Length)].x;
            UnityEngine.Object.Instantiate(this.coin, new Vector3(x, base.gameObject.transform.position.y + 2f, 0f), Quaternion.identity);
        }
    }

    /// <summary>
    /// Spawns the cop prefab for the current tier ten units below this object, then blocks further
    /// cops until CanCallCop runs ten seconds later.
    /// </summary>
    public void GenerateCop()
    {
        if (!PlayerMove.gameStop && this.callCop)
        {
            this.copLocatorPrefab = this.randomCop[this.mapObjListIndex];
            UnityEngine.Object.Instantiate(this.copLocatorPrefab, new Vector3(0f, base.gameObject.transform.position.y - 10f, 0f), Quaternion.identity);
            this.callCop = false;
            this.Invoke("CanCallCop", 10f);
        }
    }

    public void GenerateNewStage()
    {
        // LevelSetting runs first, so the tier follows mapTime even on calls the cap below turns
        // away.
        this.LevelSetting();
        // Cap check: with stageTag at 0 or 1 a stage is added and the count rises; at 2 the call
        // does nothing.
        if (this.stageTag <= 1)
        {
            this.stageTag++;
            if (this.StageNormal)
            {
                // When the current sequence is used up, a new random sequence in the tier starts
                // from its first prefab. Example: with 3 prefabs, calls return entries 0, 1 and 2,
                // and the fourth call returns entry 0 of a freshly chosen sequence.
                if (this.mapArrayInMapIndex >= this.randomStage[this.mapObjListIndex].mapArray[this.mapArrayIndex].mapArrayInMap.Length)
                {
                    this.mapArrayInMapIndex = 0;
                    this.mapArrayIndex = UnityEngine.Random.Range(0, this.randomStage[this.mapObjListIndex].mapArray.Count);
                    this.stageLocatorPrefab = this.randomStage[this.mapObjListIndex].mapArray[this.mapArrayIndex].mapArrayInMap[this.mapArrayInMapIndex];
                    this.mapArrayInMapIndex++;
                }
                else
                {
                    // An empty slot in a sequence falls back to firstStage, and the position still
                    // advances.
                    if (this.randomStage[this.mapObjListIndex].mapArray[this.mapArrayIndex].mapArrayInMap[this.mapArrayInMapIndex] != null)
                    {
                        this.stageLocatorPrefab = this.randomStage[this.mapObjListIndex].mapArray[this.mapArrayIndex].mapArrayInMap[this.mapArrayInMapIndex];
                    }
                    else
                    {
                        this.stageLocatorPrefab = this.firstStage;
                    }
                    this.mapArrayInMapIndex++;
                }
            }
            else
            {
                // Cop stage: shows a warning on the gameplay UI, picks a random prefab from
                // randomStageCop and restores normal sequencing for later calls.
                this.gamePlayUI.SendMessage("WarningGamePlay_Open");
                this.stageLocatorPrefab = this.randomStageCop[UnityEngine.Random.Range(0, this.randomStageCop.Length)];
                this.StageNormal = true;
            }
            // Integer Random.Range excludes its upper bound, so this picks among all sprites but
            // the last of the set; InitializeFirstStage uses the last one. With a single sprite
            // the result is 0.
            this.mapSpriteIndex = UnityEngine.Random.Range(0, this.spriteMapList[this.mapSpriteListIndex].sprite.Length - 1);
            ((PlaneStage) this.stageLocatorPrefab.GetComponent(typeof(PlaneStage))).SpriteSetting(this.spriteMapList[this.mapSpriteListIndex].sprite[this.mapSpriteIndex]);
            // The new stage goes stageLength above the previous one, so currentStage must already
            // exist; InitializeFirstStage creates it before any call here.
            Vector3 position = this.currentStage.transform.position;
            position.y += this.stageLength;
            this.currentStage = (GameObject) UnityEngine.Object.Instantiate(this.stageLocatorPrefab, position, Quaternion.identity);
        }
    }

    public void GenerateStageCop()
    {
        this.StageNormal = false;
    }

    /// <summary>
    /// Uses firstStage, which Start puts into stageLocatorPrefab, gives it the last sprite of the
    /// chosen set and places it at a fixed origin.
    /// </summary>
    public void InitializeFirstStage()
    {
        ((PlaneStage) this.stageLocatorPrefab.GetComponent(typeof(PlaneStage))).SpriteSetting(this.spriteMapList[this.mapSpriteListIndex].sprite[this.spriteMapList[this.mapSpriteListIndex].sprite.Length - 1]);
        this.currentStage = (GameObject) UnityEngine.Object.Instantiate(this.stageLocatorPrefab, new Vector3(0f, -0.5f, 5f), Quaternion.identity);
    }

    public void LevelSetting()
    {
        // Keeps the old tier and sequence, so the sequence is reset only when the tier actually
        // changes.
        int listIndex = this.mapObjListIndex, arrayIndex = this.mapArrayIndex;
        // Example: mapTime 450 is above 300 but at most 600, so this selects tier 1.
        if (this.mapTime <= this.mapTimeSetting)
        {
            this.mapObjListIndex = 0;
            this.mapArrayIndex = UnityEngine.Random.Range(0, this.randomStage[this.mapObjListIndex].mapArray.Count);
        }
        else if (this.mapTime <= this.mapTimeSetting * 2)
        {
            this.mapObjListIndex = 1;
            this.mapArrayIndex = UnityEngine.Random.Range(0, this.randomStage[this.mapObjListIndex].mapArray.Count);
        }
        else if (this.mapTime <= this.mapTimeSetting * 3)
        {
            this.mapObjListIndex = 2;
            this.mapArrayIndex = UnityEngine.Random.Range(0, this.randomStage[this.mapObjListIndex].mapArray.Count);
        }
        else if (this.mapTime <= this.mapTimeSetting * 4)
        {
            this.mapObjListIndex = 3;
            this.mapArrayIndex = UnityEngine.Random.Range(0, this.randomStage[this.mapObjListIndex].mapArray.Count);
        }
        else if (this.mapTime >= this.mapTimeSetting * 5)
        {
            this.mapObjListIndex = 4;
            this.mapArrayIndex = UnityEngine.Random.Range(0, this.randomStage[this.mapObjListIndex].mapArray.Count);
        }
        if (this.mapObjListIndex == listIndex)
        {
            this.mapArrayIndex = arrayIndex;
        }
    }

    /// <summary>
    /// Plays a cue and spawns fuel in a random lane one unit above this object, using the z of the
    /// stage prefab chosen last.
    /// </summary>
    public void MakeFuel()
    {
        if (!PlayerMove.gameStop)
        {
            float x = this.positionFuel[UnityEngine.Random.Range(0, this.positionFuel.Length)].x;
            this.soundEffect.PlayShowFuel();
            this.currentFuel = (GameObject) UnityEngine.Object.Instantiate(this.itemFuel, new Vector3(x, base.gameObject.transform.position.y + 1f, this.stageLocatorPrefab.transform.position.z), Quaternion.identity);
        }
    }

    public void NormalTime()
    {
    }

    /// <summary>
    /// Supplies the value that LevelSetting uses to choose the tier.
    /// </summary>
    public void SetDirection(float direction)
    {
        this.mapTime = direction;
    }

    /// <summary>
    /// Frees one slot under the cap in GenerateNewStage; DestroyStage calls it before asking for a
    /// new stage.
    /// </summary>
    public void SetStageTag()
    {
        this.stageTag--;
    }

    public void Start()
    {
        // Resets the time scale and the shared stop flag every time this component starts.
        Time.timeScale = 1f;
        this.mapTime = 0f;
        PlayerMove.gameStop = false;
        this.stageLocatorPrefab = this.firstStage;
        this.mapSpriteListIndex = UnityEngine.Random.Range(0, this.spriteMapList.Count);
        // Picks the starting sequence in tier 0, which is the default value of mapObjListIndex,
        // before any stage is added.
        this.mapArrayIndex = UnityEngine.Random.Range(0, this.randomStage[this.mapObjListIndex].mapArray.Count);
        this.InitializeFirstStage();
        for (int i = 1; i <= this.numberOfStartStage; i++)
        {
            this.GenerateNewStage();
        }
        // Fuel every 30 s starting at 10 s, a cop stage flagged every 30 s starting at 30 s, and a
        // coin every 7 s starting at 5 s.
        this.InvokeRepeating("MakeFuel", 10f, 30f);
        this.InvokeRepeating("GenerateStageCop", 30f, 30f);
        this.InvokeRepeating("GenerateCoin", 5f, 7f);
    }

    public void Update()
    {
    }
}

/// <summary>
/// One ordered run of stage prefabs that GenerateNewStage adds in turn.
/// </summary>
[Serializable]
public class MapArrayInMap
{
    public GameObject[] mapArrayInMap;
}

/// <summary>
/// One difficulty tier: a list of runs, of which one is active at a time.
/// </summary>
[Serializable]
public class MapGameObject
{
    public List<MapArrayInMap> mapArray = new List<MapArrayInMap>();
}

/// <summary>
/// A visual theme whose sprites are applied to stage prefabs before they are instantiated.
/// </summary>
[Serializable]
public class SpriteMap
{
    public Sprite[] sprite;
}
