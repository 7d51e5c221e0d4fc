// Plain stand-in for EZ GUI's UISlider (AnBSoft), members this game calls: a slider whose value runs from 0 to 1.
public class UISlider : AutoSpriteControlBase
{
	// The value it starts at.
	public float defaultValue;

	private float m_Value;

	private bool m_ValueSet;

	// The slider's value, kept between 0 and 1 (defaultValue until set); a host moves the slider by setting it,
	// then clicking the slider.
	public float Value
	{
		get { return m_ValueSet ? m_Value : Clamp01(defaultValue); }
		set
		{
			m_Value = Clamp01(value);
			m_ValueSet = true;
		}
	}

	private static float Clamp01(float value)
	{
		return value < 0.0f ? 0.0f : (value > 1.0f ? 1.0f : value);
	}
}
