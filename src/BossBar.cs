/*
 * Drives the boss health slider. Start takes the HP of the object named Enemy as the maximum.
 * Every frame the bar reads the current HP again and eases toward current divided by max.
 */
using UnityEngine.UI;
using UnityEngine;

public class BossBar : MonoBehaviour
{
	// 보스 전용 체력바

	private void Start()
	{
		BossmaxHP = GameObject.Find("Enemy").GetComponent<Enemy>().HP;
		BosscurHP = BossmaxHP;

		BossHPBar.value = BosscurHP / BossmaxHP;
	}

	private void Update()
	{
		BosscurHP = GameObject.Find("Enemy").GetComponent<Enemy>().HP;
		HandleHP();
	}

	void HandleHP()
	{
		// The lerp closes 10 × deltaTime of the remaining gap each frame, about a sixth of it at
		// 60 fps.
		BossHPBar.value = Mathf.Lerp(BossHPBar.value, BosscurHP / BossmaxHP, Time.deltaTime * 10f);
	}

	public Slider BossHPBar;
	public float BossmaxHP, BosscurHP;

}
