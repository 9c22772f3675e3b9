using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A drawn symbol with its value label, glow and particle effects; also the "top symbol" that pops
/// out over a win box.
/// </summary>
public class ReelSymbol : MonoBehaviour
{
	public enum PARTICLE_EFFECTS
	{
		GLOW_MIST,
		ARCANE_SPARKS_BURST,
		ARCANE_SPARKS_LINGER,
		GLIMMERING_OUTLINE,
		FLASHING_RAYS
	}

	public UISprite sprite;
	public UILabel valueLabel;
	public UISprite glowTexture;
	public readonly List<PARTICLE_EFFECTS> playingEffects = new List<PARTICLE_EFFECTS>();
	public readonly List<PARTICLE_EFFECTS> loopingEffects = new List<PARTICLE_EFFECTS>();
	public readonly Dictionary<PARTICLE_EFFECTS, Color> effectColors = new Dictionary<PARTICLE_EFFECTS, Color>();

	/// <summary>
	/// loop keeps the effect playing until it is stopped; restart plays it again from the start.
	/// </summary>
	public void PlayEffect(PARTICLE_EFFECTS effect, bool loop, bool restart)
	{
		if (restart)
		{
			playingEffects.Remove(effect);
		}
		if (!playingEffects.Contains(effect))
		{
			playingEffects.Add(effect);
		}
		if (loop && !loopingEffects.Contains(effect))
		{
			loopingEffects.Add(effect);
		}
	}

	/// <summary>
	/// keepColor keeps the colour the effect was given for its next play.
	/// </summary>
	public void StopEffect(PARTICLE_EFFECTS effect, bool keepColor)
	{
		playingEffects.Remove(effect);
		loopingEffects.Remove(effect);
		if (!keepColor)
		{
			effectColors.Remove(effect);
		}
	}

	/// <summary>
	/// onlyWhilePlaying tints the effect only when it plays now.
	/// </summary>
	public void ModifyEffectColor(PARTICLE_EFFECTS effect, Color color, bool onlyWhilePlaying)
	{
		if (!onlyWhilePlaying || playingEffects.Contains(effect))
		{
			effectColors[effect] = color;
		}
	}

	public void StopAllEffectTypes()
	{
		playingEffects.Clear();
		loopingEffects.Clear();
	}

	public void ShowGlowTexture(Color color)
	{
		glowTexture.color = color;
		NGUITools.SetActive(glowTexture.gameObject, true);
	}

	public void HideGlowTexture()
	{
		NGUITools.SetActive(glowTexture.gameObject, false);
	}

	public void SetValue(string text)
	{
		valueLabel.text = text;
	}

	public void SetValue(decimal value)
	{
		valueLabel.text = value.ToString(Game.numberFormatInt);
	}

	public void ShowLabel(float delay = 0)
	{
		CancelInvoke("ShowLabelNow");
		if (delay > 0f)
		{
			Invoke("ShowLabelNow", delay);
			return;
		}
		ShowLabelNow();
	}

	private void ShowLabelNow()
	{
		NGUITools.SetActive(valueLabel.gameObject, true);
	}

	public void HideLabel()
	{
		CancelInvoke("ShowLabelNow");
		NGUITools.SetActive(valueLabel.gameObject, false);
	}

	public void SetSprite(string spriteName)
	{
		sprite.spriteName = spriteName;
	}
}
