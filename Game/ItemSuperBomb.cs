/*
 * Runs the on-screen super bomb button: it handles the press and release that open a confirm
 * panel, swaps the button's sprite according to gem count and press state, and flashes the button
 * while the fence is below half health. Update drives input and sprite refresh each frame unless
 * the game is over, paused or stopped for teaching. TriggerItemMaxBomb fires an opening blast and
 * starts WaitMaxBomb, a coroutine that restarts itself through ten steps. The steps share
 * positionMaxBomb, indexMaxBomb and stateMaxBomb.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;
using Random = UnityEngine.Random;

public class ItemSuperBomb : MonoBehaviour {
	static public ItemSuperBomb usingIn;
	public ItemSuperBomb_State stateMaxBomb = ItemSuperBomb_State.State_Idle;
	public EasyMotion2D.Sprite noneSprite;
	public EasyMotion2D.Sprite normalSprite;
	public EasyMotion2D.Sprite noGemSprite;
	public EasyMotion2D.Sprite mouseDownSprite;
	/// <summary>
	/// Set by a WaitMaxBomb step before its yield and read after it to place that step's effects.
	/// </summary>
	Vector3 positionMaxBomb;
	
	float m_SplashDeltaTime = 0;
	int indexMaxBomb = 0;
	/// <summary>
	/// True from a press that starts on this button until the next release. While it is true,
	/// UpdateSuperBombState keeps the pressed sprite.
	/// </summary>
	bool isBeSelect = false;
	EasyMotion2D.SpriteRenderer spriteRenderer;
	
	void Awake () {
		spriteRenderer = GetComponent<EasyMotion2D.SpriteRenderer>();
	}
	
	void Start () {
		Init();
	}
	
	public void Init() {
		stateMaxBomb = ItemSuperBomb_State.State_Idle;
		UpdateSuperBombState();
	}
	
	/// <summary>
	/// If the renderer has no transform with this name, nothing changes.
	/// </summary>
	void ChangeSprite(string SpriteName, EasyMotion2D.Sprite needChangeSprite) {
		SpriteTransform spriteTransform = null;
		spriteTransform = spriteRenderer.GetSpriteTransform(SpriteName);
		if (spriteTransform != null) {
			spriteTransform.overrideSprite = needChangeSprite;
		}
	}
	void Update () {
		if (EnemyManager.m_pInstance.m_bGameOver) return;
		if (EnemyManager.m_pInstance.m_bGamePause) return;
		if (GameRunningData.m_pIns.m_bTeachStopGame) return;
		ProcessLogic();
		UpdateSuperBombState();
		
		GameObject kFence = EnemyManager.m_pInstance.m_Fence;
		Fence fenceScript = (Fence)kFence.GetComponent ("Fence");
		// For example, HP 40 of base 100 gives 0.4, so the alpha toggles between 1 and 0.2 every
		// 0.2 s, which is one full blink each 0.4 s.
		float hpRatio = fenceScript.m_HP/fenceScript.m_BaseHP;
		if (hpRatio < 0.5f) {
			m_SplashDeltaTime += Time.deltaTime;
			if (m_SplashDeltaTime >= 0.2f) {
				m_SplashDeltaTime = 0.0f;
				if (spriteRenderer.color.a < 1) {
					spriteRenderer.color = Color.white;
				}else {
					spriteRenderer.color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
				}
			}
		}else {
			spriteRenderer.color = Color.white;
		}
	}
	
	void UpdateSuperBombState() {
		// The no-gem sprite takes priority over the pressed sprite.
		if (GameRunningData.m_pIns.m_GlobleGem < Common.superBombCostGem) {
			ChangeSprite ("SuperBomb", noGemSprite);
		}else if (!isBeSelect) {
			ChangeSprite ("SuperBomb", normalSprite);
		}
	}
	
	void ProcessLogic () {
		// Without enough gems, both presses and releases are ignored.
		if (GameRunningData.m_pIns.m_GlobleGem < Common.superBombCostGem) {
			return;
		}
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if (!Physics.Raycast (ray,out hit)) {
				return;
			}
			if (null == hit.collider) {		
				return;
			}
			// A press counts only while no bomb chain has set a non-idle state.
			if (stateMaxBomb != ItemSuperBomb_State.State_Idle) {
				return;
			}
			if (hit.collider.gameObject == gameObject) {
				isBeSelect = true;
				ChangeSprite("SuperBomb", mouseDownSprite);
			}
		}else if (Input.GetMouseButtonUp (0))  {
			if (!isBeSelect) {
				return;
			}
			// Cleared before the raycast, so releasing off the button cancels the press without
			// opening the panel.
			isBeSelect = false;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if (!Physics.Raycast (ray,out hit)) {
				return;
			}
			if (null == hit.collider) {		
				return;
			}
			if (stateMaxBomb != ItemSuperBomb_State.State_Idle) {
				return;
			}
			if (hit.collider.gameObject == gameObject) {
				isBeSelect = false;
				ChangeSprite("SuperBomb", normalSprite);
				// The confirm panel opens on whichever UI controller matches the current mode.
				if (NPCManager.m_pInstance.m_IsSurviveMode) {
					SurviveUIController.usingIn.Invoke_MakeSureMaxBombPanel();
				}else {
					GameUIController.usingIn.Invoke_MakeSureMaxBombPanel();
				}

			}
		}
	}
	
	/// <summary>
	/// Runs once per step, with indexMaxBomb from 0 to 9, and picks a random blast point from a
	/// region chosen by the step; step 9 also ends the chain.
	/// </summary>
	IEnumerator WaitMaxBomb() {
		// Steps 0–3 pick from four separate areas, steps 4–7 repeat them in the same order, and
		// steps 8–9 use the whole field. The int overload of Random.Range excludes the maximum, so
		// step 0 gives x in -300..-1.
		switch (indexMaxBomb) {
			case 0:
				positionMaxBomb = new Vector3 (Random.Range (-300,0),Random.Range (-150,0),0);
				break;
			case 1:
				positionMaxBomb = new Vector3 (Random.Range (-300,250),Random.Range (0,350),0);
				break;
			case 2:
				positionMaxBomb = new Vector3 (Random.Range (0,250),Random.Range (-150,0),0);
				break;
			case 3:
				positionMaxBomb = new Vector3 (Random.Range (0,250),Random.Range (0,350),0);
				break;
			case 4:
				positionMaxBomb = new Vector3 (Random.Range (-300,0),Random.Range (-150,0),0);
				break;
			case 5:
				positionMaxBomb = new Vector3 (Random.Range (-300,250),Random.Range (0,350),0);
				break;
			case 6:
				positionMaxBomb = new Vector3 (Random.Range (0,250),Random.Range (-150,0),0);
				break;
			case 7:
				positionMaxBomb = new Vector3 (Random.Range (0,250),Random.Range (0,350),0);
				break;
			case 8:
				positionMaxBomb = new Vector3 (Random.Range (-300,250),Random.Range (-150,350),0);
				break;
			case 9:
				positionMaxBomb = new Vector3 (Random.Range (-300,250),Random.Range (-150,350),0);
				
				// Idle is set before the yield, so the check after it fails. Step 9 spawns no
				// effects and ends the chain, and the button accepts presses again. Every alive
				// enemy instead gets a final push with power 350.
				stateMaxBomb = ItemSuperBomb_State.State_Idle;
				for (int i = 0;i < EnemyManager.m_pInstance.m_AliveEnemyList.Count;i++) {
					Vector3 kItemFireDirection = new Vector3(Random.Range (-300,300),Random.Range (-300,300),0);
					MsgItemFireBomb kMsgItemFireBomb = new MsgItemFireBomb();
					kMsgItemFireBomb.m_Power = 350;
					kMsgItemFireBomb.m_Direction = kItemFireDirection;
					EnemyManager.m_pInstance.m_AliveEnemyList [i].SendMessage ("MSG_Game",kMsgItemFireBomb);
				}
				break;
		}
		yield return new WaitForSeconds (0.0f);

		// The chain continues only while the state is State_Trigger. Otherwise it stops after the
		// current step.
		if (stateMaxBomb == ItemSuperBomb_State.State_Trigger) {
			EffectBase effect = EffectFactory.m_pInstance.GetEffectFromPool (EFFECT_TYPE.Effect_FireBomb);
			if (effect != null) {
				effect.PlayEffect();
				effect.transform.position = positionMaxBomb;
			}
			EffectBase effectGround = EffectFactory.m_pInstance.GetEffectFromPool (EFFECT_TYPE.Effect_FireGround);
			if (effectGround != null) {
				effectGround.gameObject.SendMessage("SetBombType","BIG");
				effectGround.PlayEffect();
				effectGround.transform.position = positionMaxBomb;
			}

			// Each step starts the next one, so indices 0 through 9 run once each.
			if (indexMaxBomb < 9) {
				indexMaxBomb++;
				StartCoroutine(WaitMaxBomb());
			}
		}
	}
	
	public void TriggerItemMaxBomb() {
		SoundController.m_pIns.PlaySoundByName("YX016");

		EffectBase effect = EffectFactory.m_pInstance.GetEffectFromPool (EFFECT_TYPE.Effect_FireBomb);
		if (effect != null) {
			effect.PlayEffect();
			// The bomb and the ground effect draw their points independently, so they can land
			// apart.
			effect.transform.position = new Vector3 (Random.Range (-300,250),Random.Range (-150,350),0);
		}
		EffectBase effectGround = EffectFactory.m_pInstance.GetEffectFromPool (EFFECT_TYPE.Effect_FireGround);
		if (effectGround != null) {
			effectGround.gameObject.SendMessage("SetBombType","BIG");
			effectGround.PlayEffect();
			effectGround.transform.position = new Vector3 (Random.Range (-300,250),Random.Range (-150,350),0);
		}

		// Resets the step counter so a new chain starts at the first area.
		indexMaxBomb = 0;
		StartCoroutine(WaitMaxBomb());
		
		// Each alive enemy gets power 100 and its own random direction, with each axis in
		// -300..299.
		for (int i = 0;i < EnemyManager.m_pInstance.m_AliveEnemyList.Count;i++) {
			Vector3 kItemFireDirection = new Vector3(Random.Range (-300,300),Random.Range (-300,300),0);
			MsgItemFireBomb kMsgItemFireBomb = new MsgItemFireBomb();
			kMsgItemFireBomb.m_Power = 100;
			kMsgItemFireBomb.m_Direction = kItemFireDirection;
			EnemyManager.m_pInstance.m_AliveEnemyList [i].SendMessage ("MSG_Game",kMsgItemFireBomb);
		}
	}
}
