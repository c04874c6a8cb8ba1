/*
 * Each frame copies four UI slider values onto the rcc controller's maxspeed, steerAngle,
 * highspeedsteerAngle and engineTorque, and writes each value to its paired label. Nothing is
 * cached, so any change made to those controller fields elsewhere is overwritten on the next
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForFuckingSliders : MonoBehaviour
{
    public RCCCarControllerV2 rcc;
    public Slider   SpeedSlider;
    public Text     SpeedSliderT;
    public Slider   MaximSteerAngle;
    public Text     MaximSteerAngleT;
    public Slider   MaximSteerAngleAtSpeed;
    public Text     MaximSteerAngleAtSpeedT;
    public Slider   MaximEngineTorque;
    public Text     MaximEngineTorqueT;

    void Start()
    {

    }

    void Update()
    {
        rcc.maxspeed = SpeedSlider.value;
        // The custom format prints the label text followed by the value rounded to a whole number,
        // so 87.6 shows as "MaxSpeed:88".
        SpeedSliderT.text = SpeedSlider.value.ToString("MaxSpeed:0");

        rcc.steerAngle = MaximSteerAngle.value;
        MaximSteerAngleT.text = MaximSteerAngle.value.ToString("MaximSteerAngle:0");

        rcc.highspeedsteerAngle = MaximSteerAngleAtSpeed.value;
        MaximSteerAngleAtSpeedT.text = MaximSteerAngleAtSpeed.value.ToString("MaximSteerAngleAtSpeed:0");

        rcc.engineTorque = MaximEngineTorque.value;
        MaximEngineTorqueT.text = MaximEngineTorque.value.ToString("MaximEngineTorque:0");
    }
}
