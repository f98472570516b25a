/*
 * Stretches and aims a bolt effect between two agents each frame, with a random shader seed per
 * instance. It destroys itself as soon as either agent is unset, so SetStartAndEnd must be called
 * before its first Update.
 */
using UnityEngine;

public class LightningBolt : MonoBehaviour {

	private TheGate.Agent m_startag;
	private TheGate.Agent m_endag;

	// Use this for initialization
	void Start () {
		Material m = renderer.material;
		m.SetFloat("_StartSeed", Random.value * 1000);
        renderer.material = m;
	}
	
	// Update is called once per frame
	void Update () {
		if(m_startag == null || m_endag == null)
		{
			Destroy(this.gameObject);
			return;
		}

		Vector3 _prevpos = MainGameUnity.Instance.clientPosition(m_startag.GetCenterPosition());
		Vector3 _curpos = MainGameUnity.Instance.clientPosition(m_endag.GetCenterPosition());

		Vector3 _pos = (_prevpos + _curpos)/2;
		float _dis = Vector3.Distance(_prevpos,_curpos)/2;

		transform.rotation = Quaternion.LookRotation(_curpos - _prevpos,Vector3.up);

		// Width follows length up to a cap of 3: half-distance 10 gives scale (2,1,2), and
		// half-distance 20 gives (3,1,4).
		if(_dis/5 < 3)
		{
			transform.localScale = new Vector3(_dis/5,1,_dis/5);
		}
		else
		{
			transform.localScale = new Vector3(3,1,_dis/5);
		}
	}

	public void SetStartAndEnd(TheGate.Agent _startag,TheGate.Agent _endag)
	{
		m_startag = _startag;
		m_endag = _endag;
	}
}
