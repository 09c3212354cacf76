/*
 * Holds a slope's angle, speed, line terms and start and end transforms.
 */
using UnityEngine;

public class SlopeInfo {
	public float angle;
    public float levelSpeed;
	public float slope;
	public float run;
    public float rise;
	public float yIntercept;
	public Transform objectStart;
	public Transform objectEnd;
}
