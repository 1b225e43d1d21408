/*
 * Each frame, stops the named particle child and its children when x lies beyond ±1.94, and plays
 * them again once x is back inside; the isPlaying and isStopped checks avoid calling Stop or Play
 * again every frame.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x > 1.94f || transform.position.x < -1.94f)
        {
            Transform tf = this.transform.Find("XP_8BTWaterfallA_1A_0000");
            if (tf.GetComponent<ParticleSystem>().isPlaying == true)
            {
                tf.GetComponent<ParticleSystem>().Stop(true);
            }
        }
        else
        {
            Transform tf = this.transform.Find("XP_8BTWaterfallA_1A_0000");
            if (tf.GetComponent<ParticleSystem>().isStopped == true)
            {
                tf.GetComponent<ParticleSystem>().Play(true);
            }
        }
    }
}
