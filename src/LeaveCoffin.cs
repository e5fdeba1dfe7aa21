/*
 * Represents a coffin that becomes an enemy. SetEnemy and setGenerate must supply the enemy data,
 * appearance and generator first. On the first collision with the player, the coroutine plays the
 * open effect, sound and animation, then waits until the effect's particle system stops playing.
 * It then asks the generator to create the enemy and destroys the coffin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeaveCoffin : MonoBehaviour
{
    private EnemyStruct str;
    private Animator kanokeAnim;
    private GameObject openEffect;
    private Appear appearance;

    private EnemyGenerate generate;
    // Set on the first touch, so the coffin opens only once.
    private bool opened;

    [SerializeField]
    private AudioSource openSource;

    public void SetEnemy(EnemyStruct enemyStruct, Appear appear)
    {
        // The open sound's volume is taken from the SE preference once, when the coffin is set up.
        this.openSource.volume = PlayerPrefs.GetFloat("SE");
        this.str = enemyStruct;
        this.appearance = appear;
        this.kanokeAnim = GetComponent<Animator>();
        openEffect = Resources.Load("Prefab/K_moya01") as GameObject;
    }

    void OnCollisionEnter(Collision col)
    {
        if(col.transform.tag == "Player" && !opened)
        {
            // Only the first player collision opens the coffin; destroying the coffin ends it.
            opened = true;
            StartCoroutine(OpenAnim());
        }
    }

    public void setGenerate(EnemyGenerate gene)
    {
        generate = gene;
    }

    IEnumerator OpenAnim()
    {
        GameObject effect = Instantiate(openEffect, this.transform);
        // Only the effect's root ParticleSystem is checked to decide when the opening has
        // finished.
        ParticleSystem particle = effect.GetComponent<ParticleSystem>();
        openSource.Play();
        kanokeAnim.Play("Open");
        // One frame passes so the particle system has started before isPlaying is polled.
        yield return null;

        yield return new WaitWhile(() =>
        {
            return particle.isPlaying;
        });
        // The enemy spawns only after the effect ends; the two false arguments are passed through
        // to Create unchanged.
        generate.Create(str, appearance, false, false);
        Destroy(this.gameObject);
    }
}
