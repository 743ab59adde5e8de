/*
 * Pools EffectCircle instances under this object and plays them by effect type. Play reuses the
 * first circle whose animation is not running, or creates a new one. It then starts a coroutine
 * that replays finished Normal and Select circles while m_isPlaying is true. After Stop clears the
 * flag, that coroutine leaves its loop and destroys every Select circle. The other circles stay in
 * the list for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EffectCircleManager : MonoBehaviour
{
    public List<EffectCircle> m_listEffect = new List<EffectCircle>();
    private EffectCircle.Type m_type;
    /// <summary>
    /// Loop flag for UpdateEffect: Play sets it and Stop clears it.
    /// </summary>
    private bool m_isPlaying;

	public static EffectCircleManager Create()
	{
		// GameObject.Find only finds active objects, so this throws if no active object named
		// "Canvas" exists.
		EffectCircleManager manager = Instantiate(Resources.Load<EffectCircleManager>(DefinePrefabPath.GetPath(DefinePrefabPath.PrefabID.EffectCircleManager)), GameObject.Find("Canvas").transform);
        manager.gameObject.SetActive(true);
		return manager;
	}

	public void Play( EffectCircle.Type type_ )
	{
		m_type = type_;
		m_isPlaying = true;
        // Set when an idle circle was reused, so a new one is created only when all circles are
        // busy.
        var flag = false;

        foreach (var effect in m_listEffect) {
            if (!effect.IsAnimationPlaying) {
                // The type picks the direction: Normal uses Normal, Select uses Vertical,
                // ResultYes uses an enlarged Vertical and ResultNo an enlarged Landscape.
                switch (m_type) {
                    case EffectCircle.Type.Normal:
                        effect.Play(EffectCircle.Direction.Normal, m_type, false);
                        break;
                    case EffectCircle.Type.Select:
                        effect.Play(EffectCircle.Direction.Vertical, m_type, false);
                        break;
                    case EffectCircle.Type.ResultYes:
                        effect.Play(EffectCircle.Direction.Vertical, m_type, true);
                        break;
                    case EffectCircle.Type.ResultNo:
                        effect.Play(EffectCircle.Direction.Landscape, m_type, true);
                        break;
                    default:
                        break;
                }
                flag = true;
                break;
            }
        }
        if (!flag) {
            EffectCircle circle = null;
            switch (m_type) {
                case EffectCircle.Type.Normal:
                    circle = EffectCircle.Create(transform);
                    circle.Play(EffectCircle.Direction.Normal, m_type, false);
                    break;
                case EffectCircle.Type.Select:
                    circle = EffectCircle.Create(transform);
                    circle.Play(EffectCircle.Direction.Vertical, m_type, false);
                    break;
                case EffectCircle.Type.ResultYes:
                    circle = EffectCircle.Create(transform);
                    circle.Play(EffectCircle.Direction.Vertical, m_type, true);
                    break;
                case EffectCircle.Type.ResultNo:
                    circle = EffectCircle.Create(transform);
                    circle.Play(EffectCircle.Direction.Landscape, m_type, true);
                    break;
                default:
                    break;
            }
            m_listEffect.Add(circle);
        }
        // Each Play starts another UpdateEffect; all of them keep running until Stop clears
        // m_isPlaying.
        StartCoroutine(UpdateEffect());
    }

    public void Stop()
    {
        m_isPlaying = false;
    }

    private IEnumerator UpdateEffect()
    {
        while (m_isPlaying)
        {
            foreach (EffectCircle effect in m_listEffect)
            {
                // Only Normal and Select circles are replayed when finished; result circles play
                // once and then sit idle for reuse.
                switch (effect.m_type)
                {
                    case EffectCircle.Type.Normal:
                        if (!effect.IsAnimationPlaying)
                        {
                            effect.Play(EffectCircle.Direction.Normal, effect.m_type, false);
                        }
                        break;
                    case EffectCircle.Type.Select:
                        if (!effect.IsAnimationPlaying)
                        {
                            // Flips the direction on each cycle: a Landscape circle replays
                            // Vertical, and any other replays Landscape.
                            effect.Play(
                                effect.m_direction == EffectCircle.Direction.Landscape ? EffectCircle.Direction.Vertical : EffectCircle.Direction.Landscape,
                                effect.m_type, false);
                        }
                        break;
                    default:
                        break;
                }
            }
            yield return 0;
        }

        // Collects the indices of Select circles for removal after looping stops.
        int index = 0;
        List<int> listRemoveIndex = new List<int>();
        foreach (EffectCircle effect in m_listEffect)
        {
            if (effect.m_type == EffectCircle.Type.Select)
            {
                listRemoveIndex.Add(index);
            }
            index++;
        }
        // Removes from the highest index down so earlier indices stay valid; for example, [0,2]
        // becomes [2,0].
        listRemoveIndex.Reverse();
        foreach (int removeIndex in listRemoveIndex)
        {
            Destroy(m_listEffect[removeIndex].gameObject);
            m_listEffect.RemoveAt(removeIndex);
        }
    }
}
