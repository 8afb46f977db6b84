/*
 * Scrolls the texture offsets of two track materials while drive regime is on: both move by
 * forward speed, and they move in opposite directions by steering input. Offsets are reset to zero
 * at Start.
 */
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
    private float offsetStep;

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
        // Nothing scrolls while the controller has no control, even if the body is still rolling.
        float forwardSpeed = Vector3.Dot(m_rigidbody.velocity, transform.forward);
        if (!rcc.canControl)
            return;

        float turn = rcc.rightArrowUI.input-rcc.leftArrowUI.input;

        float speedMagnitude = m_rigidbody.velocity.magnitude;

        // Scroll per frame is speed times frame time times forwardChangeSpeed; for example 4
        // units/s at 60 fps with 0.5 gives about 0.033. Reversing applies the same step in the
        // other direction, and speeds of 0.03 or less are ignored.
        if (forwardSpeed > 0 && speedMagnitude > 0.03f)
        {
            offsetStep = -speedMagnitude * Time.deltaTime * forwardChangeSpeed;

            leftTrack.mainTextureOffset += (offsetDirection * offsetStep);
            rightTrack.mainTextureOffset += (offsetDirection * offsetStep);
        }
        else if (forwardSpeed < 0 && speedMagnitude > 0.03f)
        {
            offsetStep = -speedMagnitude * Time.deltaTime * forwardChangeSpeed;
            leftTrack.mainTextureOffset -= (offsetDirection * offsetStep);
            rightTrack.mainTextureOffset -= (offsetDirection * offsetStep);
        }

        // Steering is applied at any speed; turn is right input minus left input, so turning in
        // place counter-rotates the two tracks.
        offsetStep = turn * 3 * Time.deltaTime * rotationChangeSpeed;

        leftTrack.mainTextureOffset -= (offsetDirection * offsetStep);
        rightTrack.mainTextureOffset += (offsetDirection * offsetStep);
    }

    public void SetDriveRegime(bool isSet)
    {
        isDriveRegime = isSet;
    }
}
