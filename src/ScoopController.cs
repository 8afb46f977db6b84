/*
 * Tracks an excavator scoop's tilt and fills or empties it. Each frame, Update measures the signed
 * angle between world up and the scoop's right axis, negative when that axis points horizontally
 * toward the excavator. It then checks digging and emptying against angle windows and sets
 * scoopOpen. Digging needs the dig window, the correctZone and underGround flags written by
 * ScoopTrigger, and an empty scoop; it shows the ground object and deforms terrain. Emptying needs
 * cargo, scoopOverTruck and the empty window; it hides the cargo and advances fillContainer.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Farming;


public class ScoopController : MonoBehaviour
{
    [Header("KEYS")]
    public string keyEmptyScoop;

    public string keyOverTruckGround;

    [Header("SETTINGS")]
    [SerializeField]
    private GameObject scoop;

    [SerializeField] private Transform excavator;
    [SerializeField] private LayerMask layerToDig;
    [SerializeField] private GameObject     pointDigging;

    [SerializeField] private GameObject            ground;
    [SerializeField] private ParticleSystem groundEffect;
    [SerializeField] private GameObject            garbage;
    [SerializeField] private ParticleSystem garbageEffect;
    public                   Transform     scoopDoor;

    private Deformer deformer;
    public bool isScoopClose = true;

    /// <summary>
    /// Inclusive signed-angle windows in degrees; with the defaults, both windows run from -65 to
    /// 0.
    /// </summary>
    public float minAngleToStartDigging = -65;
    public float maxAngleToStartDigging;
    public float minAngleToEmptyScoop = -65;
    public float maxAngleToEmptyScoop;
    public float craterDiameter = 4f;

    public bool correctZone;

    public bool canDig;

    public bool underGround;

    public bool inGarbage;

    public bool scoopOverTruck;

    public bool scoopOpen;

    public FillContainer fillContainer;


    private Transform scoopTransform;
    /// <summary>
    /// Null when the scoop is empty; otherwise the cargo object, which blocks further digging until
    /// the scoop is emptied.
    /// </summary>
    private GameObject inScoop;
    private float angleFromNormal;
    private BoxCollider scoopCollider;

    void Awake()
    {
        scoopCollider = scoop.GetComponent<BoxCollider>();
    }

    void Start()
    {
        correctZone  = false;
        canDig       = false;
        underGround = false;
        inGarbage = false;
        inScoop      = null;
        scoopTransform = scoop.transform;
        deformer = scoop.GetComponentInParent<Deformer>();
        CheckKey();
    }

    void CheckKey()
    {
    }

    public enum ScoopCargo
    {
        None,
        Ground
    }

    void Update()
    {
        angleFromNormal = Vector3.Angle(Vector3.up, scoopTransform.right);

        // For example, a right axis 120° from up and pointing toward the excavator gives -120.
        angleFromNormal = Vector3.Dot(new Vector3(excavator.position.x - scoopTransform.position.x,
                                                  0,
                                                  excavator.position.z - scoopTransform.position.z),
                                      scoopTransform.right)
                          > 0
            ? -angleFromNormal
            : angleFromNormal;

        Dig(angleFromNormal);
        EmptyScoop(angleFromNormal);
        // Counts as open up to 20 degrees past the empty window's upper bound.
        scoopOpen = angleFromNormal <= maxAngleToEmptyScoop + 20;
    }

    public float GetAngleFromNormal()
    {
        return angleFromNormal;
    }

    void Dig(float angleFromNormal)
    {
        canDig = angleFromNormal >= minAngleToStartDigging && angleFromNormal <= maxAngleToStartDigging;

        if (canDig && correctZone && inScoop == null && underGround)
        {
            // The coroutine sets inScoop before its first yield, so the next frame already sees a
            // full scoop and does not start digging again.
            StartCoroutine(Digging());
        }
    }

    IEnumerator Digging()
    {
        inScoop = ground;
        inScoop.SetActive(true);
        deformer.ScoopDeform();
        yield return new WaitForSeconds(2);
    }

    void EmptyScoop(float angleFromNormal)
    {
        if (inScoop == null || !scoopOverTruck || angleFromNormal < minAngleToEmptyScoop || angleFromNormal > maxAngleToEmptyScoop)
        {
            return;
        }
        inScoop.SetActive(false);
        inScoop = null;
        fillContainer.TurnOnNext();
    }

    /// <summary>
    /// DOTween rotates the door to 60° on local X when opening and back to 0 when closing, over 0.2
    /// seconds.
    /// </summary>
    public void OnOpenScoopDoorButton()
    {
        isScoopClose = !isScoopClose;
        if (!isScoopClose)
        {
            scoopDoor.DOLocalRotate(new Vector3(60, 0, 0), 0.2f);
        }
        else
        {
            scoopDoor.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
        }
    }
}
