/*
 * Accumulates talent bonuses as additive float totals and tells how much bonus applies to a given
 * weapon type and game mode. Totals start at zero and grow only through the two Add overloads. One
 * folds in a single TalentItem by its impact type; the other merges a whole other set, so many
 * items or sets can be summed into one instance. The query methods combine a general total, at
 * most one weapon-specific total and at most one mode-specific total. No method here resets the
 * totals, so recomputing from scratch needs a fresh instance.
 */
using UnityEngine;

public class TalentAddenData {

	/// <summary>
	/// General damage bonus counted for every weapon type; DamageAdden adds at most one of the four
	/// fields after it, chosen by weapon code.
	/// </summary>
	private  float t_adden_damage = 0;
	private  float t_adden_tuji_damage = 0;
	private  float t_adden_zhong_damage = 0;
	private  float t_adden_juji_damage = 0;
	private  float t_adden_kehuan_damage = 0;

	/// <summary>
	/// General reload bonus plus four per-weapon ones, combined by ReloadCDAdden in the same way as
	/// damage.
	/// </summary>
	private  float t_adden_reload_cd = 0;
	private  float t_adden_tuji_reload_cd = 0;
	private  float t_adden_zhong_reload_cd = 0;
	private  float t_adden_juji_reload_cd = 0;
	private  float t_adden_kehuan_reload_cd = 0;

	/// <summary>
	/// General ammo bonus plus four per-weapon ones, combined by AmmoAdden.
	/// </summary>
	private  float t_adden_ammo = 0;
	private  float t_adden_tuji_ammo = 0;
	private  float t_adden_zhong_ammo = 0;
	private  float t_adden_juji_ammo = 0;
	private  float t_adden_kehuan_ammo = 0;

	/// <summary>
	/// Counted only when a query passes mode 1; the score total is read on its own by
	/// PveScoreAdden.
	/// </summary>
	private  float t_pve_adden_damage = 0;
	private  float t_pve_adden_defense_damage = 0;
	private  float t_pve_adden_reload_cd = 0;
	private  float t_pve_adden_ammo = 0;
	private  float t_pve_adden_score = 0;

	/// <summary>
	/// Counted only when a query passes mode 2; the invincible total is read on its own by
	/// PvpInvincibleAdden.
	/// </summary>
	private  float t_pvp_adden_damage = 0;
	private  float t_pvp_adden_defense_damage = 0;
	private  float t_pvp_adden_reload_cd = 0;
	private  float t_pvp_adden_ammo = 0;
	private  float t_pvp_adden_invincible = 0;

	/// <summary>
	/// Mode-independent totals: the defense one is added for both modes 1 and 2, and precision is
	/// returned unchanged.
	/// </summary>
	private  float t_all_adden_defense_damage = 0;
	private  float t_all_adden_precision = 0;

	/// <summary>
	/// Numeric codes carried in TalentItem.impactType, each mapped to exactly one field in
	/// Add(TalentItem). A new code therefore needs a field, a case there and a line in
	/// Add(TalentAddenData).
	/// </summary>
	public enum TEImpactType{
		E_ADDEN_DAMAGE = 1,
		E_ADDEN_TUJI_DAMAGE = 2,
		E_ADDEN_ZHONG_DAMAGE = 3,
		E_ADDEN_JUJI_DAMAGE = 4,
		E_ADDEN_KEHUAN_DAMAGE = 5,

		E_ADDEN_RELOAD_CD = 6,
		E_ADDEN_TUJI_RELOAD_CD = 7,
		E_ADDEN_ZHONG_RELOAD_CD = 8,
		E_ADDEN_JUJI_RELOAD_CD = 9,
		E_ADDEN_KEHUAN_RELOAD_CD = 10,

		E_ADDEN_AMMO = 11,
		E_ADDEN_TUJI_AMMO = 12,
		E_ADDEN_ZHONG_AMMO = 13,
		E_ADDEN_JUJI_AMMO = 14,
		E_ADDEN_KEHUAN_AMMO = 15,

		E_PVE_ADDEN_DAMAGE = 16,
		E_PVE_ADDEN_DEFENSE_DAMAGE = 17,
		E_PVE_ADDEN_RELOAD_CD = 18,
		E_PVE_ADDEN_AMMO = 19,
		E_PVE_ADDEN_SCORE = 20,

		E_PVP_ADDEN_DAMAGE = 21,
		E_PVP_ADDEN_DEFENSE_DAMAGE = 22,
		E_PVP_ADDEN_RELOAD_CD = 23,
		E_PVP_ADDEN_AMMO = 24,
		E_PVP_ADDEN_INVINCIBLE = 25,

		E_ALL_ADDEN_DEFENSE_DAMAGE = 26,
		E_ALL_ADDEN_PRECISION = 27
	}
	public TalentAddenData(){}

	/// <summary>
	/// Merges another set into this one field by field and returns this for chaining; the argument
	/// is only read. A null argument throws on the first field access.
	/// </summary>
	public TalentAddenData Add(TalentAddenData addenData){
		t_adden_damage += addenData.t_adden_damage;
		t_adden_tuji_damage += addenData.t_adden_tuji_damage;
		t_adden_zhong_damage += addenData.t_adden_zhong_damage;
		t_adden_juji_damage += addenData.t_adden_juji_damage;
		t_adden_kehuan_damage += addenData.t_adden_kehuan_damage;    
		t_adden_reload_cd += addenData.t_adden_reload_cd;
		t_adden_tuji_reload_cd += addenData.t_adden_tuji_reload_cd;
		t_adden_zhong_reload_cd += addenData.t_adden_zhong_reload_cd;
		t_adden_juji_reload_cd += addenData.t_adden_juji_reload_cd;
		t_adden_kehuan_reload_cd += addenData.t_adden_kehuan_reload_cd;
		t_adden_ammo += addenData.t_adden_ammo;
		t_adden_tuji_ammo += addenData.t_adden_tuji_ammo;
		t_adden_zhong_ammo += addenData.t_adden_zhong_ammo;
		t_adden_juji_ammo += addenData.t_adden_juji_ammo;
		t_adden_kehuan_ammo += addenData.t_adden_kehuan_ammo;
		t_pve_adden_damage += addenData.t_pve_adden_damage;
		t_pve_adden_defense_damage += addenData.t_pve_adden_defense_damage;
		t_pve_adden_reload_cd += addenData.t_pve_adden_reload_cd;
		t_pve_adden_ammo += addenData.t_pve_adden_ammo;
		t_pve_adden_score += addenData.t_pve_adden_score;
		t_pvp_adden_damage += addenData.t_pvp_adden_damage;
		t_pvp_adden_defense_damage += addenData.t_pvp_adden_defense_damage;
		t_pvp_adden_reload_cd += addenData.t_pvp_adden_reload_cd;
		t_pvp_adden_ammo += addenData.t_pvp_adden_ammo;
		t_pvp_adden_invincible += addenData.t_pvp_adden_invincible;
		t_all_adden_defense_damage += addenData.t_all_adden_defense_damage;
		t_all_adden_precision += addenData.t_all_adden_precision;
		return this;
	}

	/// <summary>
	/// Adds the item's impactValue to the single field its impactType selects, so repeated items of
	/// one type stack. For example, two E_ADDEN_DAMAGE items of 0.05 leave t_adden_damage at 0.1.
	/// </summary>
	public TalentAddenData Add(TalentItem item){
		switch ((TEImpactType)item.impactType) {
			case TEImpactType.E_ADDEN_DAMAGE:
				t_adden_damage += item.impactValue;
				break;
			case TEImpactType.E_ADDEN_TUJI_DAMAGE:
				t_adden_tuji_damage += item.impactValue;
				break;
			case TEImpactType.E_ADDEN_ZHONG_DAMAGE:
				t_adden_zhong_damage += item.impactValue;
				break;
			case TEImpactType.E_ADDEN_JUJI_DAMAGE:
				t_adden_juji_damage += item.impactValue;
				break;
			case TEImpactType.E_ADDEN_KEHUAN_DAMAGE:
				t_adden_kehuan_damage += item.impactValue;
				break;
			case TEImpactType.E_ADDEN_RELOAD_CD:
				t_adden_reload_cd += item.impactValue;
				break;
			case TEImpactType.E_ADDEN_TUJI_RELOAD_CD:
				t_adden_tuji_reload_cd += item.impactValue;
				break;
			case TEImpactType.E_ADDEN_ZHONG_RELOAD_CD:
				t_adden_zhong_reload_cd += item.impactValue;
				break;
			case TEImpactType.E_ADDEN_JUJI_RELOAD_CD:
				t_adden_juji_reload_cd += item.impactValue;
				break;
			case TEImpactType.E_ADDEN_KEHUAN_RELOAD_CD:
				t_adden_kehuan_reload_cd += item.impactValue;
				break;
			case TEImpactType.E_ADDEN_AMMO:
				t_adden_ammo += item.impactValue;
				break;
			case TEImpactType.E_ADDEN_TUJI_AMMO:
				t_adden_tuji_ammo += item.impactValue;
				break;
			case TEImpactType.E_ADDEN_ZHONG_AMMO:
				t_adden_zhong_ammo += item.impactValue;
				break;
			case TEImpactType.E_ADDEN_JUJI_AMMO:
				t_adden_juji_ammo += item.impactValue;
				break;
			case TEImpactType.E_ADDEN_KEHUAN_AMMO:
				t_adden_kehuan_ammo += item.impactValue;
				break;
			case TEImpactType.E_PVE_ADDEN_DAMAGE:
				t_pve_adden_damage += item.impactValue;
				break;
			case TEImpactType.E_PVE_ADDEN_DEFENSE_DAMAGE:
				t_pve_adden_defense_damage += item.impactValue;
				break;
			case TEImpactType.E_PVE_ADDEN_RELOAD_CD:
				t_pve_adden_reload_cd += item.impactValue;
				break;
			case TEImpactType.E_PVE_ADDEN_AMMO:
				t_pve_adden_ammo += item.impactValue;
				break;
			case TEImpactType.E_PVE_ADDEN_SCORE:
				t_pve_adden_score += item.impactValue;
				break;
			case TEImpactType.E_PVP_ADDEN_DAMAGE:
				t_pvp_adden_damage += item.impactValue;
				break;
			case TEImpactType.E_PVP_ADDEN_DEFENSE_DAMAGE:
				t_pvp_adden_defense_damage += item.impactValue;
				break;
			case TEImpactType.E_PVP_ADDEN_RELOAD_CD:
				t_pvp_adden_reload_cd += item.impactValue;
				break;
			case TEImpactType.E_PVP_ADDEN_AMMO:
				t_pvp_adden_ammo += item.impactValue;
				break;
			case TEImpactType.E_PVP_ADDEN_INVINCIBLE:
				t_pvp_adden_invincible += item.impactValue;
				break;
			case TEImpactType.E_ALL_ADDEN_DEFENSE_DAMAGE:
				t_all_adden_defense_damage += item.impactValue;
				break;
			case TEImpactType.E_ALL_ADDEN_PRECISION:
				t_all_adden_precision += item.impactValue;
				break;
			// Codes outside 1 to 27 are ignored, and the set is returned unchanged.
			default:
				break;
		}
		return this;
	}

	//获得天赋伤害附加
	public float DamageAdden(int weaponType, int modelType){
		// Starts from the general bonus, then adds at most one weapon bonus (1 tuji, 2 zhong, 3
		// kehuan, 4 juji, an order unlike the enum's) and at most one mode bonus; any other code
		// adds nothing. With general 0.1, zhong 0.05 and pvp 0.02, DamageAdden(2, 2) gives 0.17,
		// while DamageAdden(7, 0) gives only 0.1.
		float v = t_adden_damage;
		if (weaponType == 1){
			v += t_adden_tuji_damage;
		} else if (weaponType == 2){
			v += t_adden_zhong_damage;
		} else if (weaponType == 3){
			v += t_adden_kehuan_damage;
		} else if (weaponType == 4){
			v += t_adden_juji_damage;
		}
		if (modelType == 1){//pve
			v += t_pve_adden_damage; 
		} else if (modelType == 2) {//pvp
			v += t_pvp_adden_damage; 
		}
		return v;
	}

	//获得天赋弹药附加
	public float AmmoAdden(int weaponType, int modelType){
		// Same weapon-code mapping and combination rule as DamageAdden, applied to the ammo
		// totals.
		float v = t_adden_ammo;
		if (weaponType == 1){
			v += t_adden_tuji_ammo;
		} else if (weaponType == 2){
			v += t_adden_zhong_ammo;
		} else if (weaponType == 3){
			v += t_adden_kehuan_ammo;
		} else if (weaponType == 4){
			v += t_adden_juji_ammo;
		}
		if (modelType == 1){//pve
			v += t_pve_adden_ammo; 
		} else if (modelType == 2) {//pvp
			v += t_pvp_adden_ammo; 
		}
		return v;
	}

	//获得天赋装弹加速附加
	public float ReloadCDAdden(int weaponType, int modelType){
		// Same weapon-code mapping and combination rule as DamageAdden, applied to the reload
		// totals.
		float v = t_adden_reload_cd;
		if (weaponType == 1){
			v += t_adden_tuji_reload_cd;
		} else if (weaponType == 2){
			v += t_adden_zhong_reload_cd;
		} else if (weaponType == 3){
			v += t_adden_kehuan_reload_cd;
		} else if (weaponType == 4){
			v += t_adden_juji_reload_cd;
		}
		if (modelType == 1){//pve
			v += t_pve_adden_reload_cd; 
		} else if (modelType == 2) {//pvp
			v += t_pvp_adden_reload_cd; 
		}
		return v;
	}
	//获得天赋防御伤害附加
	public float DefenseDamageAdden(int modelType){
		// Starts at zero rather than at a general field. The all-mode defense bonus is added only
		// for modelType 1 or 2, so any other mode gets 0 even when t_all_adden_defense_damage is
		// set.
		float v = 0;
		if (modelType == 1) {//pve
			v += t_pve_adden_defense_damage;
			v += t_all_adden_defense_damage;
		} else if (modelType == 2) {//pvp
			v += t_pvp_adden_defense_damage;
			v += t_all_adden_defense_damage;
		} 
		return v;
	}
	
	/// <summary>
	/// These three return a single total with no weapon or mode selection.
	/// </summary>
	public float PveScoreAdden(){
		return t_pve_adden_score;
	}
	
	public float PvpInvincibleAdden(){
		return t_pvp_adden_invincible;
	}
	
	public float AllModePrecisionAdden(){
		return t_all_adden_precision;
	}
}
