/*
 * Flies a coin sprite to a target object, or to the fixed point flyDestination when no target is
 * set, and destroys the coin on arrival. flyup runs from Start: it turns the coin so its local up
 * axis points at the target, tweens its position linearly over flyTime, and at the same time
 * swings the sprite sideways by a random offset and back.
 */
using UnityEngine;
using Holoville.HOTween;

public class ParticleCoin : MonoBehaviour {
    
    public UISprite sprite;
    public GameObject flyTarget;
    public Vector2 flyDestination = new Vector2(-0.49f, 0.915f);

    public float flyTime = 0.7f;
    public float flyFadeTime = 0.7f;
    public float zigZagTime = 0.7f;
    public float zigZagFactor = 1;
    public float flyDelay = 1;

    void Start()
    {
        flyup();
    }

	void Update () {
	}

    void OnDestroy()
    {
        StopCoroutine("flyup");
    }

    public void explode()
    {
                                              
    }

    void flyup()
    {
        Vector3 targetPosition;
        Vector3 inverseTranslatedTarget;

        if (flyTarget == null)
        {
            inverseTranslatedTarget = transform.InverseTransformPoint(flyDestination.x, flyDestination.y, 0);
            targetPosition = new Vector3(flyDestination.x, flyDestination.y, 0);
        }
        else
        {
            inverseTranslatedTarget = transform.InverseTransformPoint(flyTarget.transform.position);
            targetPosition = flyTarget.transform.position;
        }

        Vector3 dir = new Vector3(inverseTranslatedTarget.x, inverseTranslatedTarget.y, 0);
        // Atan2 measures from the local x axis, and subtracting 90 aligns local up with the
        // direction; a target straight to the right, (1, 0), gives 0 - 90 = -90 degrees.
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90f;
        transform.Rotate(0, 0, angle);

        // tween coin from player
        HOTween.To(gameObject.transform, flyTime, new TweenParms().Prop("position", targetPosition).Ease(EaseType.Linear).OnComplete(onTweenComplete));

        // coin zigzag 
        Vector3 zigZagDestination = new Vector3(Random.Range(-1 * zigZagFactor, 1 * zigZagFactor), 0, 0);
        // Two yoyo loops go out to a random x in [-zigZagFactor, zigZagFactor] and back, so the
        // sprite ends at its starting local position.
        HOTween.To(sprite.gameObject.transform, zigZagTime, new TweenParms().Loops(2, LoopType.Yoyo).Prop("localPosition", zigZagDestination).Ease(EaseType.EaseInOutSine));
    }
    
    void onTweenComplete()
    {
        // Triggered by the position tween only, so the coin disappears after flyTime no matter
        // what state the zigzag tween is in.
        Destroy(this.gameObject);
    }
}
