/*
 * Keeps twelve static progress counters mirrored in PlayerPrefs, and reads a tab-separated
 * achievement table from a TextAsset into four parallel lists. LoadData reads the counters and the
 * table, then calls UpdatePercent. UpdatePercent maps each of the first 52 rows, by fixed index
 * ranges, to one counter and stores that row's progress percentage under the row id plus "P".
 * UpdateData writes the counters back and then recomputes those percentages, and SyncData sends
 * each row's raw counter to the GPSManager singleton. The counters are static, so every caller
 * shares them, and the table's row order must match the index ranges.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AchivermentManager : Singleton<AchivermentManager>
{

	/// <summary>
	/// Table of achievements, one per line: description, gold reward, id and required count,
	/// separated by tabs.
	/// </summary>
	public TextAsset data;
	/// <summary>
	/// These are static, so game code can change them without a manager reference; new values reach
	/// PlayerPrefs and the percentages only when UpdateData runs.
	/// </summary>
	public static int levelPassCampaignMode = 0, levelBossEasyDefeat = 0, levelBossMediumDefeat = 0,
		levelBossHardDefeat = 0, timesVictoryCampaign = 0, timesPlayEndless = 0, timesPlayPVP = 0,
		timesKillboss = 0, maxWavePassEndless = 0, timesPassWaveCampaign = 0, coutChickenKill = 0, coutBossKill = 0;
	/// <summary>
	/// The four lists are parallel: index i in each list holds one field of table row i, kept as a
	/// string.
	/// </summary>
	public System.Collections.ArrayList listContent = new System.Collections.ArrayList();
	public System.Collections.ArrayList goldMake = new System.Collections.ArrayList();
	public System.Collections.ArrayList idsAchivement = new System.Collections.ArrayList();
	public System.Collections.ArrayList checkNum = new System.Collections.ArrayList();
	// Use this for initialization
	void Start()
	{
		LoadData();
	}
	void Test()
	{
	}
	// Update is called once per frame
	void Update()
	{

	}
	public void LoadData()
	{
		// The "Level" key stores the next level to play and defaults to 1, so a fresh save gives 0
		// passed levels; UpdateData adds the 1 back.
		levelPassCampaignMode = PlayerPrefs.GetInt("Level", 1) - 1;
		levelBossEasyDefeat = PlayerPrefs.GetInt("levelBossEasyDefeat");
		levelBossMediumDefeat = PlayerPrefs.GetInt("levelBossMediumDefeat");
		levelBossHardDefeat = PlayerPrefs.GetInt("levelBossHardDefeat");
		timesVictoryCampaign = PlayerPrefs.GetInt("timesVictoryCampaign");
		timesPlayEndless = PlayerPrefs.GetInt("timesPlayEndless");
		timesPlayPVP = PlayerPrefs.GetInt("timesPlayPVP");
		timesKillboss = PlayerPrefs.GetInt("timesKillboss");
		maxWavePassEndless = PlayerPrefs.GetInt("maxWavePassEndless");
		timesPassWaveCampaign = PlayerPrefs.GetInt("timesPassWaveCampaign");
		coutChickenKill = PlayerPrefs.GetInt("coutChickenKill");
		coutBossKill = PlayerPrefs.GetInt("coutBossKill");
		string text = data.text;
		// Splitting on '\n' only leaves any '\r' on the last field; newlines at the end are trimmed
		// first, so they leave no empty line.
		string[] split = text.TrimEnd('\r', '\n').Split('\n');
		// Each line needs at least four tab-separated fields, or reading line[3] throws
		// IndexOutOfRangeException.
		for (int i = 0; i < split.Length; i++)
		{
			string[] line = split[i].Split('\t');
			listContent.Add(line[0]);// noi dung
			goldMake.Add(line[1]);//tien duoc
			idsAchivement.Add(line[2]); // id
			// int.Parse accepts trailing whitespace, so a '\r' left on this field still parses in
			// UpdatePercent.
			checkNum.Add(line[3]);// so can
		}
		// The percentages are refreshed right away, so the stored "P" values match the counters
		// just loaded.
		UpdatePercent();
	}
	/// <summary>
	/// The getters return the live lists, so a change made by a caller shows up here too.
	/// </summary>
	public System.Collections.ArrayList GetContent()
	{
		return listContent;
	}
	public System.Collections.ArrayList GetGoldSuccess()
	{
		return goldMake;
	}
	public System.Collections.ArrayList GetIds()
	{
		return idsAchivement;
	}
	/// <summary>
	/// Saves the current static counters, so any change made to them before this call is kept; the
	/// percentages are then recomputed from the same values.
	/// </summary>
	public void UpdateData()
	{
		PlayerPrefs.SetInt("Level", levelPassCampaignMode + 1);
		PlayerPrefs.SetInt("levelBossEasyDefeat", levelBossEasyDefeat);
		PlayerPrefs.SetInt("levelBossMediumDefeat", levelBossMediumDefeat);
		PlayerPrefs.SetInt("levelBossHardDefeat", levelBossHardDefeat);
		PlayerPrefs.SetInt("timesVictoryCampaign", timesVictoryCampaign);
		PlayerPrefs.SetInt("timesPlayEndless", timesPlayEndless);
		PlayerPrefs.SetInt("timesPlayPVP", timesPlayPVP);
		PlayerPrefs.SetInt("timesKillboss", timesKillboss);
		PlayerPrefs.SetInt("maxWavePassEndless", maxWavePassEndless);
		PlayerPrefs.SetInt("timesPassWaveCampaign", timesPassWaveCampaign);
		PlayerPrefs.SetInt("coutChickenKill", coutChickenKill);
		PlayerPrefs.SetInt("coutBossKill", coutBossKill);
		UpdatePercent();
	}
	public void UpdatePercent()
	{
		// Reads exactly 52 rows, so the table must hold at least that many. Rows 0–5 use passed
		// campaign levels; 6–9, 10–12 and 13–14 use the easy, medium and hard boss counters; later
		// bands follow the counters in field order. Integer division truncates and the result is
		// not capped: 7 passed levels against a required 20 store 35, and 30 against 20 store 150.
		// A required count of 0 throws DivideByZeroException.
		for (int i = 0; i < 52; i++)
		{
            if (i <= 5)
            {
                PlayerPrefs.SetInt(idsAchivement[i] + "P", levelPassCampaignMode * 100 / int.Parse(checkNum[i].ToString()));
            }
            else if (i <= 9)
            {
                PlayerPrefs.SetInt(idsAchivement[i] + "P", levelBossEasyDefeat * 100 / int.Parse(checkNum[i].ToString()));
            }
            else if (i <= 12)
            {
                PlayerPrefs.SetInt(idsAchivement[i] + "P", levelBossMediumDefeat * 100 / int.Parse(checkNum[i].ToString()));
            }
            else if (i <= 14)
            {
                PlayerPrefs.SetInt(idsAchivement[i] + "P", levelBossHardDefeat * 100 / int.Parse(checkNum[i].ToString()));
            }
            else if (i <= 19)
            {
                PlayerPrefs.SetInt(idsAchivement[i] + "P", timesVictoryCampaign * 100 / int.Parse(checkNum[i].ToString()));
            }
            else if (i <= 24)
            {
                PlayerPrefs.SetInt(idsAchivement[i] + "P", timesPlayEndless * 100 / int.Parse(checkNum[i].ToString()));
            }
            else if (i <= 29)
            {
                PlayerPrefs.SetInt(idsAchivement[i] + "P", timesPlayPVP * 100 / int.Parse(checkNum[i].ToString()));
            }
            else if (i <= 34)
            {
                PlayerPrefs.SetInt(idsAchivement[i] + "P", timesKillboss * 100 / int.Parse(checkNum[i].ToString()));
            }
            else if (i <= 37)
            {
                PlayerPrefs.SetInt(idsAchivement[i] + "P", maxWavePassEndless * 100 / int.Parse(checkNum[i].ToString()));
            }
            else if (i <= 42)
            {
                PlayerPrefs.SetInt(idsAchivement[i] + "P", timesPassWaveCampaign * 100 / int.Parse(checkNum[i].ToString()));
            }
            else if (i <= 47)
            {
                PlayerPrefs.SetInt(idsAchivement[i] + "P", coutChickenKill / int.Parse(checkNum[i].ToString()));
            }
            else if (i <= 51)
            {
                PlayerPrefs.SetInt(idsAchivement[i] + "P", coutBossKill * 100 / int.Parse(checkNum[i].ToString()));
            }
        }
	}
    public void SyncData()
    {
        // This loop follows the list's length, and rows past index 51 match no branch and send
        // nothing. Each call passes the raw counter rather than the percentage, with the row id as
        // a string.
        for (int i = 0; i < idsAchivement.Count; i++)
        {

            if (i <= 5)
            {
				
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), levelPassCampaignMode);
            }
            else if (i <= 9)
            {
				
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), levelBossEasyDefeat);
            }
            else if (i <= 12)
            {
				
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), levelBossMediumDefeat);
            }
            else if (i <= 14)
            {
				
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), levelBossHardDefeat);
            }
            else if (i <= 19)
            {
				
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), timesVictoryCampaign);
            }
            else if (i <= 24)
            {
				
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), timesPlayEndless);
            }
            else if (i <= 29)
            {
				
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), timesPlayPVP);
            }
            else if (i <= 34)
            {
				
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), timesKillboss);
            }

            else if (i <= 37)
            {
                
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), maxWavePassEndless);
            }
            else if (i <= 42)
            {
                
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), timesPassWaveCampaign);
            }
            else if (i <= 47)
            {
                
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), coutChickenKill/100);
            }
            else if (i <= 51)
            {
               
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), coutBossKill);
            }
        }
		
	}
}
