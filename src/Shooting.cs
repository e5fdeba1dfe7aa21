/*
 * Fires the player's shot: BulletShoot spawns a flare, plays the attack sound and animation and
 * clears the TouchManager flag, then casts a 100-unit ray and calls the hit handler on each tagged
 * enemy or boss part it passes through.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Shooting : MonoBehaviour
{
    // --layerMaskでPlayerのshootから出るRayの当たり判定の管理

    Animator anim;

    /// <summary>
    /// Only layer 3, used for the muzzle check.
    /// </summary>
    LayerMask mask = 1 << 3;
    PlayerController parent;
    GameObject shotFlare;
    private Ray ray;

    // Start is called before the first frame update
    void Start()
    {
        anim = gameObject.GetComponentInParent<Animator>();
        // Start expects this object to be a direct child of the PlayerController.
        parent = transform.parent.GetComponent<PlayerController>();
        shotFlare = Resources.Load("Particle/Prefab/Flare1") as GameObject;
    }
    // Update is called once per frame
    void Update()
    {
        // Rebuilt each frame, so a shot uses the position and direction from the last Update.
        ray = new Ray(transform.position, transform.forward);
    }

    public void BulletShoot()
    {
        GameObject flare = GameObject.Instantiate(shotFlare
                                                , transform.position
                                                , Quaternion.identity);
        parent.AttackSE();
        StartCoroutine(AttackAnim());
        // The flare is destroyed 2 seconds after it is created, once its effect has shown.
        GameObject.Destroy(flare, 2f);
        SingletonMonoBehaviour<TouchManager>.Instance.setFlag(false);
        // A layer-3 object within one unit in front of the muzzle blocks the shot.
        if (Physics.Linecast(ray.origin, ray.origin + ray.direction, mask))
        {
            return;
        }

        // RaycastAll uses no layer mask and returns hits unordered, so they are sorted nearest
        // first.
        RaycastHit[] hit = Physics.RaycastAll(ray, 100).OrderBy(h => h.distance).ToArray();
        // Only the nearest hit is checked for the Obstacle tag; when it passes, every hit along
        // the ray is handled in order of distance.
        if (hit.Length == 0 || hit[0].collider.tag == "Obstacle")  return;
        for (int i = 0; i < hit.Length; i++)
        {
            var rcHit = hit[i];
            if (rcHit.collider.tag == "Enemy")
            {
                Enemy enemy = rcHit.collider.gameObject.GetComponent<Enemy>();
                enemy.OnHit(false);
            }
            // Weak-point colliders are resolved to their owner through GetComponentInParent, and
            // EnemyWeak passes true to OnHit.
            if(rcHit.collider.tag == "EnemyWeak")
            {
                Enemy enemy = rcHit.collider.gameObject.GetComponentInParent<Enemy>();
                enemy.OnHit(true);
            }
            if(rcHit.collider.tag == "BossWeak")
            {
                Boss boss = rcHit.collider.gameObject.GetComponentInParent<Boss>();
                boss.Desperate();
            }
            if (rcHit.collider.tag == "Boss")
            {
                Boss boss = rcHit.collider.gameObject.GetComponent<Boss>();
                boss.OnHit();
            }
        }
    }

    public IEnumerator AttackAnim()
    {
        anim.CrossFade("Attack", 0, 0, 0.2f);
        anim.SetBool("tobeRigid", true);
        yield return null;
        yield return new WaitForAnimation(anim);
        anim.SetBool("tobeRigid", false);
    }

}
