/*
 * Empty component: its Start and Update do nothing, so attaching it has no runtime effect.
 */
using UnityEngine;


public class BossLookAt : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{
		
	}
}
