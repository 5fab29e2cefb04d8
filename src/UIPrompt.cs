using UnityEngine;

/// <summary>
/// Escort progress of a guard level: the slider shows how far the friendly tank has come along its
/// patrol path, and the "stop1" and "stop2" marks light their "done" child once it has passed the
/// two reward stops.
/// </summary>
public class UIPrompt : MonoBehaviour
{
	private Vector3[] path;
	/// <summary>
	/// Path length from the first point to each point.
	/// </summary>
	private float[] lengths;
	private float stop1, stop2;

	/// <summary>
	/// stayIndex1 and stayIndex2 are the path indices of the two stops.
	/// </summary>
	public void InitPath(Vector3[] points, int stayIndex1, int stayIndex2)
	{
		path = points;
		lengths = new float[points.Length];
		for (int i = 1; i < points.Length; i++)
		{
			lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
		}
		stop1 = lengths[stayIndex1];
		stop2 = lengths[stayIndex2];
	}

	public void RefreshUI(AgentOther tramcar)
	{
		float done = Travelled(tramcar.Position);
		GetComponent<UISlider>().value = done / lengths[lengths.Length - 1];
		transform.Find("stop1/done").gameObject.SetActive(done >= stop1);
		transform.Find("stop2/done").gameObject.SetActive(done >= stop2);
	}

	/// <summary>
	/// Length along the path up to the point of the path nearest to pos.
	/// </summary>
	private float Travelled(Vector3 pos)
	{
		float nearest = float.MaxValue;
		float done = 0;
		for (int i = 1; i < path.Length; i++)
		{
			Vector3 seg = path[i] - path[i - 1];
			float t = seg.sqrMagnitude > 0 ? Mathf.Clamp01(Vector3.Dot(pos - path[i - 1], seg) / seg.sqrMagnitude) : 0;
			float d = Vector3.Distance(pos, path[i - 1] + seg * t);
			if (d < nearest)
			{
				nearest = d;
				done = lengths[i - 1] + seg.magnitude * t;
			}
		}
		return done;
	}
}
