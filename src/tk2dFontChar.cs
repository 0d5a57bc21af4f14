/*
 * Serializable per-glyph data: corner positions, UVs, advance width and channel.
 */
using UnityEngine;

[System.Serializable]
public class tk2dFontChar
{
	public Vector3 p0, p1; // positions
	public Vector3 uv0, uv1; // uvs
	public bool flipped;
	
	public Vector2[] gradientUv;
	public float advance;
	public int channel;
}
