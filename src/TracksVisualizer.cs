using UnityEngine;

public class TracksVisualizer : MonoBehaviour {

    [SerializeField]
    private bool isDriveRegime;

    [SerializeField]
    private Material leftTrack;
    [SerializeField]
    private Material rightTrack;

    private Rigidbody m_rigidbody;
    private RCCCarControllerV2 rcc;
    private float tempF;

    [SerializeField]
    private Vector2 offsetDirection=new Vector2(0f,1f);

    public float forwardChangeSpeed = 0.5f;
    public float rotationChangeSpeed=0.1f;

    void Start()
    {
        m_rigidbody = GetComponent<Rigidbody>();
        rcc = GetComponent<RCCCarControllerV2>();
        leftTrack.mainTextureOffset = Vector2.zero;
        rightTrack.mainTextureOffset = Vector2.zero;
    }

    private void Update()
    {
        if (isDriveRegime)
        {
            ApllyTrackOffset();
        }
    }

    private void ApllyTrackOffset()
    {
        float f = Vector3.Dot(m_rigidbody.velocity, transform.forward);
        if (!rcc.canControl)
            return;

        float turn = rcc.rightArrowUI.input-rcc.leftArrowUI.input;

        Vector3 speed = m_rigidbody.velocity;
        float speedMagnitude = speed.magnitude;

        if (f > 0 && speedMagnitude > 0.03f)
        {
            tempF = -speedMagnitude * Time.deltaTime * forwardChangeSpeed;

            leftTrack.mainTextureOffset += (offsetDirection * tempF);
            rightTrack.mainTextureOffset += (offsetDirection * tempF);
        }
        else if (f < 0 && speedMagnitude > 0.03f)
        {
            tempF = -speedMagnitude * Time.deltaTime * forwardChangeSpeed;
            leftTrack.mainTextureOffset -= (offsetDirection * tempF);
            rightTrack.mainTextureOffset -= (offsetDirection * tempF);
        }

        tempF = turn * 3 * Time.deltaTime * rotationChangeSpeed;

        leftTrack.mainTextureOffset -= (offsetDirection * tempF);
        rightTrack.mainTextureOffset += (offsetDirection * tempF);
    }

    public void SetDriveRegime(bool isSet)
    {
        isDriveRegime = isSet;
    }
}
