using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A collection of animation helpers.
/// </summary>
public class SelectionUtils
{
	/// <summary>
	/// Whether animations are allowed to run.
	/// </summary>
	public static bool ShouldAnimate;

	/// <summary>
	/// Animate angles of a rect transform, mostly for having
	/// fun with the angle of text being rotated. Each angle
	/// takes "time" time to reach, and the transform is reset
	/// to no rotation at the end.
	/// </summary>
	/// <param name="transform">The rect transform to animate.</param>
	/// <param name="angles">The angle to animate to.</param>
	/// <param name="time">The amount of time in which to animate.</param>
	/// <returns>A coroutine.</returns>
	public static IEnumerator AnimateAngles( RectTransform transform,
		float[] angles, float time )
	{
		Vector3 angle = Vector3.zero;
		float last = 0.0f;

		// With an empty array nothing animates, and the rotation is simply reset to zero.
		for ( int i = 0; i < angles.Length; i++ )
		{
			float t = 0.0f;

			// A time of zero or less skips every segment, so there is no division by zero. Each
			// segment starts from the previous target, not from the last frame actually drawn.
			while ( t < time )
			{
				angle.z = Mathf.Lerp( last, angles[ i ], t / time );
				transform.localEulerAngles = angle;
				t += Time.deltaTime;
				yield return null;
			}

			last = angles[ i ];
		}

		// The rotation always ends at zero, whatever the last target angle was.
		transform.localEulerAngles = Vector3.zero;
	}

	/// <summary>
	/// Rotates a rect transform around its z axis through the angles
	/// given by the frames' scale values, each reached over the frame's time.
	/// The transform keeps the last angle when done.
	/// </summary>
	/// <param name="transform">The rect transform to rotate.</param>
	/// <param name="frames">The pattern of transform movement.</param>
	/// <returns>A coroutine.</returns>
	public static IEnumerator AnimateTwitch( RectTransform transform, PulseFrame[] frames )
	{
		Vector3 euler = Vector3.zero;
		float last_angle = 0.0f;

		for ( int i = 0; i < frames.Length; i++ )
		{
			float angle = frames[ i ].scale;
			float time = 0.0f;

			// A frame with a time of zero or less jumps straight to its angle.
			while ( time < frames[ i ].time )
			{
				euler.z = Mathf.Lerp( last_angle, angle, time / frames[ i ].time );
				transform.localEulerAngles = euler;
				time += Time.deltaTime;
				yield return null;
			}

			// The exact target is set once the loop ends, so frame timing can't leave the rotation
			// short of it.
			euler.z = angle;
			last_angle = angle;
			transform.localEulerAngles = euler;
		}
	}

	/// <summary>
	/// Scales the specified transform to several set points, over a set time.
	/// Typically, this is used for scaling and animating a particular rank row
	/// on the main menu.
	/// </summary>
	/// <param name="transform">The transform to animate.</param>
	/// <param name="frames">The frames of animation to run.</param>
	/// <returns>A coroutine.</returns>
	public static IEnumerator AnimatePulse( RectTransform transform, PulseFrame[] frames )
	{
		// Scaling starts from 1, not from the transform's current scale.
		float last_scale = 1.0f;

		for ( int i = 0; i < frames.Length; i++ )
		{
			float scale = frames[ i ].scale;
			float time = 0.0f;

			while ( time < frames[ i ].time )
			{
				transform.localScale = Vector3.one * Mathf.Lerp( last_scale, scale, time / frames[ i ].time );
				time += Time.deltaTime;
				yield return null;
			}

			last_scale = scale;
		}

		// The scale always ends at 1, whatever the last frame's target was.
		transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Fades an image by enabling the game object, and moving the
	/// alpha through the values given by the frames' scale values,
	/// each over the frame's time. The game object is disabled at the end.
	/// </summary>
	/// <param name="image">The image to animate.</param>
	/// <param name="frames">The array of animation frames.</param>
	/// <returns>A coroutine.</returns>
	public static IEnumerator AnimateAlpha( Image image, PulseFrame[] frames )
	{
		Color color = Color.white;
		// Alpha starts at 0, and the color is white, which replaces any tint the image had.
		float last_alpha = 0.0f;
		image.gameObject.SetActive( true );

		for ( int i = 0; i < frames.Length; i++ )
		{
			float alpha = frames[ i ].scale;
			float time = 0.0f;

			while ( time < frames[ i ].time )
			{
				color.a = Mathf.Lerp( last_alpha, alpha, time / frames[ i ].time );
				image.color = color;
				time += Time.deltaTime;
				yield return null;
			}

			last_alpha = alpha;
		}

		// The object is disabled at the end, even when the last alpha is above zero.
		image.gameObject.SetActive( false );
	}
}
