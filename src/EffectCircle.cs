/*
 * Plays one circle effect. Play sets the scale and animation speed from the direction, rewinds the
 * clip and starts a coroutine. Each frame, that coroutine copies the public color, size, alpha and
 * range fields into shader properties. When the clip has ended and alpha is at or below zero, it
 * calls Stop, which deactivates the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EffectCircle : MonoBehaviour
{
	private const string ANIMATION_NAME = "AnimationEffectCircle";
	public Color m_color;
	public float m_size;
	public float m_alpha;
	public float m_range;
	public Shader m_sheader;
	public Image m_image;
	public Type m_type { get; private set; }
	public Direction m_direction { get; private set; }
	private Animation m_animation;

	public bool m_isPlaying = false;

	public enum Type
	{
		Normal,
		Select,
		ResultYes,
		ResultNo,
	}

	public enum Direction
	{
		Normal,
		Vertical,
		Landscape,
	}

	public static EffectCircle Create( Transform parent_ )
	{
		return Instantiate(Resources.Load<EffectCircle>(DefinePrefabPath.GetPath(DefinePrefabPath.PrefabID.EffectCircle)), parent_);
	}

	void Awake()
	{
		// Gives each circle its own Material, so per-frame shader values do not reach other Images
		// that use the same shader; OnDestroy destroys it.
		m_image.material = new Material( m_sheader );
		m_animation = gameObject.GetComponent< Animation >();
	}

	void OnDestroy()
	{
		Destroy( m_image.material );
	}

	public void Play( Direction direction_, Type type_, bool isResult = false )
	{
		gameObject.SetActive(true);
		m_direction = direction_;
		m_type = type_;

		switch ( m_direction )
		{
		case Direction.Normal:
			transform.localScale = Vector3.one;
			m_animation[ANIMATION_NAME].speed = 1f;
			break;
		case Direction.Vertical:
			// A result uses a larger, slower oval: Vertical is 1.5x2.5 at speed 0.8, against
			// 0.8x1.8 at speed 1.5 otherwise.
			transform.localScale = isResult ? new Vector3(1.5f, 2.5f, 1f) : new Vector3(0.8f, 1.8f, 1f);
			m_animation[ANIMATION_NAME].speed = isResult ? 0.8f : 1.5f;
			break;
		case Direction.Landscape:
			transform.localScale = isResult ? new Vector3(2.2f, 1.2f, 1f) : new Vector3(1.3f, 0.3f, 1f) ;
			m_animation[ANIMATION_NAME].speed = isResult ? 0.8f : 1.5f;
			break;
		default:
			break;
		}
		
		m_isPlaying = true;

		// Rewinds so that replaying a finished or running clip starts from its first frame.
		m_animation[ANIMATION_NAME].normalizedTime = 0;
		m_animation.Play( ANIMATION_NAME );
				
		StartCoroutine( UpdateEffect() );
    }

    public void Stop()
    {
        // Deactivating the object also halts coroutines running on it.
        gameObject.SetActive(false);
	    m_isPlaying = false;
		m_animation.Stop();
	}

    public bool IsAnimationPlaying
    {
        get { return m_animation.isPlaying == true; }
    }

    IEnumerator UpdateEffect()
    {
        while (true)
        {
            m_image.material.SetColor("_Color", new Color(m_color.r, m_color.g, m_color.b, m_alpha));
            m_image.material.SetFloat("_RadiusSizeInner", m_size);
            m_image.material.SetFloat("_RadiusSizeOuter", m_size);
            m_image.material.SetFloat("_BlurRange", m_range);

            // Both must hold: the clip has stopped and alpha is at or below zero.
            if (m_animation.isPlaying == false && m_alpha <= 0f)
            {
                Stop();
                yield break;
            }
            yield return 0;
        }
    }
}
