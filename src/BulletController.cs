/*
 * Pooled projectile that must be configured by setBull or setBullet after each spawn. The setter
 * picks a sprite and one collider from the inspector arrays, stores damage and speed, and starts
 * either straight Rigidbody2D flight or a homing coroutine. Update removes bullets that leave the
 * play area and schedules a short timed despawn for sprite 15. A trigger hit on an enemy bullet
 * splits types 1 to 19 into a ring of sub-bullets. Destroy and Destroy2 reset colliders, rotation
 * and velocity so the instance can be reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletController : MonoBehaviour {
    public float dmg;
    public float speed;
    private Vector3 localPosition;
    private bool isMove;
    public Sprite[] imageBull;
    public Collider2D[] coll;
    /// <summary>
    /// Types 1 to 19 split on hit, 20 and above add a hit effect when destroyed, and 0 does
    /// neither.
    /// </summary>
    private int typeBull;
    /// <summary>
    /// Set to 1 only for sprite 15, then cleared by Update once the timed destroy is scheduled, so
    /// it is scheduled only once.
    /// </summary>
    private float sec;
    private void Start() {

    }

    private void OnEnable() {
    }

    public int GetTypeBullet() {
        return typeBull;
    }

    /// <summary>
    /// With a target the bullet moves at full speed along its facing; without one its velocity is
    /// half of speed.
    /// </summary>
    public void setBull(int img, int box, float damage, float sp, Transform dir = null, int type = 0) {
        GetComponent<SpriteRenderer>().sprite = imageBull[img];
        coll[box].enabled = true;
        dmg = damage;
        speed = sp;
        typeBull = type;
        if (img == 15) {
            sec = 1f;
        }
        if (dir != null)
            StartCoroutine(MoveDir(dir));
        else
            GetComponent<Rigidbody2D>().velocity = transform.up.normalized * speed * 0.5f;
    }
    public void setBullet(float dmg, float sp, Transform dir = null, int type = 20) {
        typeBull = type;
        this.dmg = dmg;
        if (type == 20) {
            GetComponent<SpriteRenderer>().sprite = imageBull[21];
            coll[8].enabled = true;
        } else {
            coll[0].enabled = true;
        }
        speed = sp;
        if (dir != null)
            StartCoroutine(MoveDir(dir));
        else
            GetComponent<Rigidbody2D>().velocity = transform.up.normalized * speed * 0.5f;
    }
    /// <summary>
    /// Has no exit of its own. Each frame it turns at most 7 degrees toward the target, or faces up
    /// if the target is gone or inactive, then moves the transform directly.
    /// </summary>
    IEnumerator MoveDir(Transform dir) {
        while (true) {
            if (dir != null && dir.gameObject.activeSelf) {
                float rotAngle = GetZangleFromTwoPosition(transform, dir);
                float myAngle = transform.eulerAngles.z;
                float toAngle = Mathf.MoveTowardsAngle(myAngle, rotAngle, 7);
                transform.SetEulerAnglesZ(toAngle);
            } else
                transform.SetEulerAnglesZ(0);

            transform.position += transform.up.normalized * speed * Time.deltaTime;
            yield return 0;
        }
    }
    public float GetZangleFromTwoPosition(Transform fromTrans, Transform toTrans) {
        if (fromTrans == null || toTrans == null)
        {
            return 0f;
        }
        float val_x = toTrans.position.x - fromTrans.position.x;
        float val_y = toTrans.position.y - fromTrans.position.y;

        // Atan2(x, y) measures clockwise from up. For a target to the right this gives 90, which
        // is returned as -90 so that transform.up points toward +X.
        float rAngle = Mathf.Atan2(val_x, val_y) * Mathf.Rad2Deg;
        rAngle = -Get360Angle(rAngle);
        return rAngle;
    }

    /// <summary>
    /// Wraps the angle into 0 to 360 and keeps 360 itself; -30 becomes 330.
    /// </summary>
    public float Get360Angle(float angle) {
        while (angle < 0) {
            angle += 360;
        }
        while (360 < angle) {
            angle -= 360;
        }
        return angle;
    }
    void LookRotationObj() {

    }
    private void Update() {
        if (sec == 1f) {
            // The method is invoked by name, so renaming Destroy breaks this call. Sub-bullets
            // from a split have type 0 and get a delay of 0.19 s; FireSubBullet() uses type 2,
            // giving 0.21 s.
            Invoke("Destroy", 0.2f + 0.01f * (typeBull - 1));
            sec = 0f;
        }
        // Passing auto as true skips the hit effect.
        if (this.transform.position.y <= -6.5f || this.transform.position.y >= 6.5f || this.transform.position.x >= 10f || this.transform.position.x <= -10f) {
            Destroy2(true);
        }
    }
    void FireSubBullet(Vector3 posFire, float rot,float damage) {
        BulletController gb = PoolUtils.Spawn<BulletController>(EncryptManager.decode("IRoBQjMECBoOFw=="), posFire, Quaternion.Euler(new Vector3(0, 0, rot)));
        gb.setBull(15, 5, damage, 10);
    }
    void FireSubBullet() {
        BulletController gb = PoolUtils.Spawn<BulletController>(EncryptManager.decode("IRoBQjMECBoOFw=="), transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
        gb.setBull(15, 7, dmg * 0.5f, speed, null, 2);
    }
    void OnTriggerEnter2D(Collider2D c) {
        if (GameManager.state != GameManager.State.Playing)
            return;
        if (typeBull > 0 && typeBull < 20) {
            if (c.gameObject.tag == "Ebull" && c.gameObject.layer == LayerMask.NameToLayer("Enemy")) {
                // Integer division adds two bullets every seven types: types 1–7 give 6, 8–14 give
                // 8 and 15–19 give 10. Type 8 fires 8 bullets 45 degrees apart, each with dmg/8.
                // The sub-bullets have type 0, so they never split again.
                int maxBullet = 6+((typeBull-1)/7)*2;
                for (int i = 0; i < maxBullet; i++) {
                    FireSubBullet(transform.position, (360.0f / maxBullet) * i,dmg/ maxBullet);
                }
            }
        }
    }
    void Stop()
    {
        if (!isMove)
            return;
        isMove = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
    void Move()
    {
        if (isMove)
            return;
        isMove = true;
        GetComponent<Rigidbody2D>().velocity = transform.up.normalized * speed * 0.5f;
    }
    /// <summary>
    /// Same reset as Destroy, except that the type 20+ hit effect is skipped when auto is true.
    /// </summary>
    public void Destroy2(bool auto = false) {
        if (typeBull>=20&&!auto)
        {
            PoolUtils.Spawn("EffHitBull7", transform.position + Vector3.up / 2, Quaternion.identity);
        }
        for (int i = 0; i < coll.Length; i++) {
            coll[i].enabled = false;
        }
        transform.rotation = Quaternion.Euler(Vector3.zero);
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        PoolUtils.Despawn(this.transform);
    }
    public void Destroy() {
        if (typeBull >= 20) {
            PoolUtils.Spawn("EffHitBull7", transform.position + Vector3.up / 2, Quaternion.identity);
        }
        for (int i = 0; i < coll.Length; i++) {
            coll[i].enabled = false;
        }
        transform.rotation = Quaternion.Euler(Vector3.zero);
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        PoolUtils.Despawn(this.transform);
    }
    private void OnDisable() {

    }
}
