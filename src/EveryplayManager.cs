/*
 * Gives scene-wide access to the most recently awakened instance and switches the children of the
 * recording panel. Starting a recording shows Recording and hides RecordStart and RecordReplay.
 * Stopping hides Recording and shows RecordStart and RecordReplay. isReplay is false after a start
 * and true after a stop.
 */
using UnityEngine;

public class EveryplayManager : MonoBehaviour {

    static EveryplayManager instance;

    public bool isReplay;

    public static EveryplayManager Instance {
        get {
            return instance;
        }
    }

    void Awake()
    {
        // Instance stays null until this Awake runs, and a later instance replaces an earlier one.
        instance = this;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StartRecord()
    {
        // GameObject.Find only returns active objects, so EveryplayPanel has to be active;
        // transform.Find also reaches inactive children.
        GameObject.Find("EveryplayPanel").transform.Find("Recording").gameObject.SetActive(true);
        GameObject.Find("EveryplayPanel").transform.Find("RecordStart").gameObject.SetActive(false);
        GameObject.Find("EveryplayPanel").transform.Find("RecordReplay").gameObject.SetActive(false);

        isReplay = false;
    }

    public void StopRecord()
    {
        GameObject.Find("EveryplayPanel").transform.Find("RecordReplay").gameObject.SetActive(true);
        GameObject.Find("EveryplayPanel").transform.Find("Recording").gameObject.SetActive(false);
        GameObject.Find("EveryplayPanel").transform.Find("RecordStart").gameObject.SetActive(true);

        isReplay = true;
    }

    public void ReplayRecord()
    {
        
    }
}
