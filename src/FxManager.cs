/*
 * Keeps one pool of effect objects per prefab name and hands out and takes back instances by name.
 * Instance finds an existing FxManager in the scene or creates one on a new GameObject. LoadFx has
 * to run once before any Play_Fx or PushGO. It loads every prefab under Resources/Effect/PS and
 * keys each pool by prefab name. Play_Fx pops and activates an instance. PushGO deactivates it and
 * returns it to its pool, first clearing any trail renderer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FxManager : MonoBehaviour
{
    private static volatile FxManager instance = null;

    #region Essential

    public static FxManager Instance
    {
        get
        {
            // Lazy lookup: an existing scene component is reused, and only if none exists is a new
            // GameObject named FxManager created.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(FxManager)) as FxManager;
                
                if (instance == null)
                {
                    GameObject container = new GameObject("FxManager");
                    instance = container.AddComponent(typeof(FxManager)) as FxManager;
                }
            }

            return instance;
        }
    }

    #endregion

    Object[] fxData;
    Vector3 trailPos;

    List<GameObject> fxObjects = new List<GameObject>();
    Dictionary<string, ObjectPool<GameObject>> fxLocalRes = new Dictionary<string, ObjectPool<GameObject>>();

    static Dictionary<string, int> aft;

    void Start()
    {
    }

    void Awake()
    {
    }

    void OnApplicationQuit()
    {
        // Clearing the reference lets the next access search or create again instead of holding a
        // destroyed object.
        instance = null;
    }

    /// <summary>
    /// The factory creates each instance from the prefab, parents it under GameManager's objectPool
    /// object and deactivates it. LoadFx chooses the count passed with it per name: 1, 5, 15, or 30
    /// by default.
    /// </summary>
    ObjectPool<GameObject> CreatePool(Object prefab, short cnt = 30)
    {
        ObjectPool<GameObject> pool = new ObjectPool<GameObject>(cnt,
            () => {
                GameObject go = Instantiate(prefab) as GameObject;
                go.transform.parent = GameManager.Instance.objectPool.transform;
                go.SetActive(false);
                return go;
            }
        );
        
        return pool;
    }

    public void LoadFx()
    {
        fxData = Resources.LoadAll("Effect/PS/", typeof(GameObject));

        foreach (Object fx in fxData)
        {
            ObjectPool<GameObject> pool = null;

            switch(fx.name)
            {
                case "FX_BossDeath":
                    pool = CreatePool(fx, 1);
                    break;
                case "FX_HiddenJewel":
                case "FX_UseArtifact":
                case "FX_Artifact":
                case "FX_Jump":
                case "FX_Lightning":
                    pool = CreatePool(fx, 5);
                    break;
                case "FX_Heal":
                case "FX_Explosion":
                    pool = CreatePool(fx, 15);
                    break;
                default:
                    pool = CreatePool(fx);
                    break;
            }
            // Dictionary.Add throws on a repeated key, so two prefabs with the same name, or a
            // second LoadFx call, throw here.
            fxLocalRes.Add(fx.name, pool);
        }
    }

    public GameObject Play_Fx(string name, Vector3 pos)
    {
        // The dictionary indexer throws KeyNotFoundException for a name that LoadFx did not load.
        GameObject fxObj = fxLocalRes[name].pop();
        pos.Set(pos.x, pos.y, pos.z);
        // Sets the world position; some callers then overwrite localPosition to move it to z -5.
        fxObj.transform.position = pos;
        fxObj.SetActive(true);
        
        return fxObj;
    }

    public GameObject Play_Fx(string name)
    {
        GameObject fxObj = fxLocalRes[name].pop();
        fxObj.SetActive(true);

        return fxObj;
    }

    /// <summary>
    /// Immediate form of the return; the coroutine overload below waits waitSecond first and then
    /// does the same work.
    /// </summary>
    public void PushGO(string name, GameObject obj)
    {
        TrailRenderer tr = obj.GetComponentInChildren<TrailRenderer>();

        if (tr)
        {
            StartCoroutine( ResetTrailRenderer(tr, name, obj) );
        }
        else
        {
            obj.SetActive(false);
            fxLocalRes[name].push(obj);
        }
    }

    public IEnumerator PushGO(string name, GameObject obj, float waitSecond)
    {
        yield return new WaitForSeconds(waitSecond);

        TrailRenderer tr = obj.GetComponentInChildren<TrailRenderer>();

        if (tr)
        {
            StartCoroutine(ResetTrailRenderer(tr, name, obj));
        }
        else
        {
            obj.SetActive(false);
            fxLocalRes[name].push(obj);
        }
    }

    /// <summary>
    /// Setting a negative time for one frame drops the trail's old points, so a reused instance
    /// does not draw a streak from its previous spot. The original time is restored before the
    /// object is deactivated and pushed.
    /// </summary>
    IEnumerator ResetTrailRenderer(TrailRenderer tr, string name, GameObject obj)
    {
        float trailTime = tr.time;
        tr.time = -1f;
        yield return new WaitForEndOfFrame();
        tr.time = trailTime;
        obj.SetActive(false);
        fxLocalRes[name].push(obj);
    }

    public void DestroyFx()
    {
        // Walking from the end keeps the remaining indices valid while entries are removed.
        for (int i = fxObjects.Count - 1; i >= 0; i--)
        {
            GameObject originFx = fxObjects[i];
            Destroy(originFx);
            fxObjects.Remove(originFx);
        }
    }
}
