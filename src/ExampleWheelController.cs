/*
 * Spins a Rigidbody with torque from the Up and Down arrow keys and feeds its spin rate to a
 * shader property on motionVectorRenderer. maxAngularVelocity is raised to 100 so that spin values
 * up to 100 are not capped below that.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    /// <summary>
    /// The shader property ID is cached once, so SetFloat does not look up the name every frame.
    /// </summary>
    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    // Use this for initialization
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }

        // The x spin is negated and scaled by 1/100. For example, an angular velocity of -40 gives
        // 0.4, which is clamped to 0.25.
        float currentAngularVelocity = -m_Rigidbody.angularVelocity.x / 100f;
        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(currentAngularVelocity, -0.25f, 0.25f));
        }
    }
}
