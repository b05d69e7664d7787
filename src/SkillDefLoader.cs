/*
 * Loads the client's skill definition tables. It fetches a version number from the asset server
 * and compares it with a locally cached one. If the server's number is higher, it downloads fresh
 * copies of the main skill JSON, three auxiliary tables and the e.vda file; otherwise it reads the
 * cached copies. Parsed entries land in shared state: InterSkillDef objects go into
 * Global.mInterClient.mSkillDesp, and the other tables go into SkillParam's static fields.
 * BeginLoadSkillJson must run first, because it supplies the MonoBehaviour that runs every
 * coroutine and sets the completion callback; GetSkillDescription later reads mSkillDesp to build
 * level-specific text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using InterMsg;
using InterSource;
using System.IO;

public class SkillDefLoader
{
    public delegate void LoadJsonDone();

    /// <summary>
    /// Raised by SetSkillJson once the main JSON is parsed. On the download path it does not wait
    /// for the auxiliary tables, which finish in their own coroutines.
    /// </summary>
    private LoadJsonDone loadJsonDone = null;

    /// <summary>
    /// Host for every coroutine started here, set by BeginLoadSkillJson.
    /// </summary>
    private MonoBehaviour mono = null;
	/// <summary>
	/// Receives loadok() when e.vda has been downloaded, or at once when the cache is current; when
	/// null, that notice is skipped.
	/// </summary>
	public NetLoaderMaster netloaderM = null;
	
    /// <summary>
    /// Cache folder, assigned in DownLoadVer. The file checks and writes below need it set first.
    /// </summary>
    private string LocalSavePath = null;

    private string VerFileName = "magicdefver.txt";
	private string JsonFileName = "magicdef.json";

    /// <summary>
    /// Auxiliary tables. SetOtherSkill routes each name to a parser by exact name, so a new entry
    /// here also needs a case there.
    /// </summary>
    private string[] JsonFileNames = new string[]{"skillLoadAf.json","Skilldata.json","SuitSkillData.json"};
    private static string ASSERT_PATH = Application.streamingAssetsPath + "/android/";

    private string vdaEFile = "e.vda";
    /// <summary>
    /// e.vda is cached in its own subfolder, apart from LocalSavePath.
    /// </summary>
    private string vdaSavePath = Global.APP_Path + "/cache/data/magicdefnew/vda/";

    /// <summary>
    /// Entry point: stores the host, callback and loader, then starts the version check. The
    /// download chain only starts here.
    /// </summary>
    public void BeginLoadSkillJson(MonoBehaviour mono,LoadJsonDone loadDone,NetLoaderMaster netloaderM)
    {
        this.mono = mono;
        this.loadJsonDone = loadDone;
		this.netloaderM = netloaderM;

        mono.StartCoroutine(DownLoadVer());
    }

	//描述 = 默认描述（HD）或 获得方式（VD）+ 参数层
	public string GetSkillDescription(int skillID,int skillLevel)
	{
		// An unknown skill ID, or a level above maxLevel, gives an empty string. Level 0 passes
		// this check but gets no parameters, so its placeholders stay as written.
		if(!Global.mInterClient.mSkillDesp.ContainsKey(skillID))
			return string.Empty;
			
		InterSkillDef skillDef = Global.mInterClient.mSkillDesp[skillID] as InterSkillDef;

		if(skillDef.maxLevel < skillLevel)
			return string.Empty;
		
		string rawDesc = GetRawDesc(skillDef, skillLevel);
		
		// Example: with params [30, 5] and the text "P1 damage for P2 s", P2 becomes 5 first, then
		// P1 becomes 30, giving "30 damage for 5 s".
		int[] skillParams = GetSkillParam(skillDef, skillLevel);
		// Placeholders are replaced from the last to P1, so "P10" is replaced before "P1" could
		// rewrite its start.
		for(int i=skillParams.Length-1;i>=0;i--)
		{
			string replace = "P"+(i+1);
			int val = skillParams[i];
			rawDesc = rawDesc.Replace(replace, val.ToString());
		}
			
		return rawDesc;
	}
	
	/// <summary>
	/// Picks the template in this order: the acquisition text at level maxLevel-1 when it is
	/// non-empty, then descriptionHas for an owned skill, then descriptionL0 unless it holds the
	/// literal string "null". Example: with maxLevel 4, level 3 and a non-empty maxGetWay,
	/// maxGetWay is returned even for an owned skill.
	/// </summary>
	private string GetRawDesc(InterSkillDef skillDef,int skillLevel)
	{
		bool bHasSkill =  SkillUtil.IsHasSkill(skillDef.skill_id);
		if(skillLevel == skillDef.maxLevel-1 && !string.IsNullOrEmpty(skillDef.maxGetWay))
		{
			return skillDef.maxGetWay;
		}
		
		if(bHasSkill)
		{
			return skillDef.descriptionHas;
		}
		else
		{
			if(skillDef.descriptionL0.Equals("null"))
			{
				return skillDef.descriptionHas;
			}
			else
			{
				return skillDef.descriptionL0;
			}
		}
	}
	
	/// <summary>
	/// Levels 1 to 4 map to their parameter arrays. Any other level gives an empty array, so
	/// GetSkillDescription replaces no placeholder.
	/// </summary>
	private int[] GetSkillParam (InterSkillDef skillDef,int level)
	{
		switch (level) {
			case 1:
				return skillDef.paramL1;
			case 2:
				return skillDef.paramL2;
			case 3:
				return skillDef.paramL3;
			case 4:
				return skillDef.paramL4;
		}
		
		return new int[0];
	}

    /// <summary>
    /// Parses the main JSON array and stores each definition under its skill_id; a later duplicate
    /// ID overwrites an earlier one. An exception from any entry is logged with the whole text and
    /// ends the loop, leaving entries already stored in place. Non-array JSON is ignored.
    /// </summary>
    private void MakeSkillDefs(object retVal,object param)
    {
        if(retVal == null)
            return;

        try
        {

            JsonData jd = JsonMapper.ToObject((string)retVal);
            if (jd != null && jd.IsArray)
            {
                for (int i = 0; i < jd.Count; i++)
                {
                    InterSkillDef skill = MakeSKillDef(jd[i]);
                    Global.mInterClient.mSkillDesp[skill.skill_id] = skill;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + (string)retVal);
        }

    }

    /// <summary>
    /// param selects the table: 1 for Skilldata.json, 2 for SuitSkillData.json, 3 for
    /// skillLoadAf.json, as routed by SetOtherSkill. An exception is logged with the raw text and
    /// stops the remaining entries.
    /// </summary>
    private void MakeOtherSKillData(object retval,int param)
    {
        if(retval == null)
            return;

        try
        {

            JsonData jd = JsonMapper.ToObject((string)retval);
            if (jd != null)
            {
                switch (param)
                {
                        //SkillData
                    case 1:
                        // Reallocated on every load with one row per entry and seven columns,
                        // which drops any earlier rows; GetAllSkillData fills row i.
                        SkillParam.data = new int[jd.Count, 7];
                        for (int i = 0; i < jd.Count; i++)
                        {
                            GetAllSkillData(jd[i], i);
                        }
                        break;
								//SkillEffectName
                    case 2:
                        for (int i = 0; i < jd.Count; i++)
                        {
                            GetSuitSkillData(jd[i]);
                        }
                        break;

                    case 3:
                        for (int i = 0; i < jd.Count; i++)
                        {
                            SkillLoadAF(jd[i]);
                        }
                        break;
                    default:
                        Debug.Log("makeotherSkilldata is error");
                        break;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + (string)retval);
        }
       
    }
    /// <summary>
    /// Each numeric field goes through int.Parse on its string form, so a non-integer value such as
    /// "1.5" throws FormatException, which MakeSkillDefs catches.
    /// </summary>
    private InterSkillDef MakeSKillDef(JsonData jdSkill)
	{
		InterSkillDef interSkill = new InterSkillDef()
		{
			skill_id = int.Parse(jdSkill["MagicID"].ToString()),
			spell = int.Parse(jdSkill["Spell"].ToString()),
			spell_def = int.Parse(jdSkill["SpellDef"].ToString()),
			L1_need = int.Parse(jdSkill["NeedL1"].ToString()),
			L1_train = int.Parse(jdSkill["L1Train"].ToString()),
			L2_need = int.Parse(jdSkill["NeedL2"].ToString()),
			L2_train = int.Parse(jdSkill["L2Train"].ToString()),
			L3_need = int.Parse(jdSkill["NeedL3"].ToString()),
			L3_train = int.Parse(jdSkill["L3Train"].ToString()),
			L4_need = int.Parse(jdSkill["NeedL4"].ToString()),
			maxLevel = int.Parse(jdSkill["MaxLevel"].ToString()),
			descriptionL0 = jdSkill["descriptionL0"].ToString(),
			descriptionHas = jdSkill["descriptionHas"].ToString(),
			paramL1 = MakeSkillParams (jdSkill["paramL1"]),
			paramL2 = MakeSkillParams (jdSkill["paramL2"]),
			paramL3 = MakeSkillParams (jdSkill["paramL3"]),
			paramL4 = MakeSkillParams (jdSkill["paramL4"]),
			maxGetWay = jdSkill["MaxGetWay"].ToString()
		};
		return interSkill;
	}

    /// <summary>
    /// Each of the four maps keeps only the first entry for a MagicID and skips later duplicates.
    /// SkillName is keyed by the ID as a string, the same map SkillParam.Init fills, so whichever
    /// adds a key first keeps it.
    /// </summary>
    private void GetSuitSkillData(JsonData jdSkill)
    {
        int MagicID = int.Parse(jdSkill["MagicID"].ToString());
        int relation = int.Parse(jdSkill["Relation"].ToString());
        string SkillName = jdSkill["SkillName"].ToString();
        string ClassType = jdSkill["ClassType"].ToString();

        //-技能 id - 关联 id 键值对-//
        if (!SkillParam.SkillRelations.ContainsKey(MagicID))
            SkillParam.SkillRelations.Add(int.Parse(jdSkill["MagicID"].ToString()), int.Parse(jdSkill["Relation"].ToString()));

        //-套装名称- 关联 id 键值对-//
        if (!SkillParam.suitEffectData.ContainsKey(MagicID))
            SkillParam.suitEffectData.Add(int.Parse(jdSkill["MagicID"].ToString()), jdSkill["ClassType"].ToString());

        //-技能名称-//
        if (!SkillParam.SkillName.ContainsKey(MagicID.ToString()))
            SkillParam.SkillName.Add(jdSkill["MagicID"].ToString(), jdSkill["SkillName"].ToString());

        if(!Global.mInterClient.mSkillSuitName.ContainsKey(MagicID))
            Global.mInterClient.mSkillSuitName[MagicID] = jdSkill["DisplayName"].ToString();
    }

    /// <summary>
    /// Writes one row of SkillParam.data. Columns 0 to 6 hold MagicID, Initiative, CDTime, NeedLv,
    /// HurtLv, Spell and SpellDef, read from the JSON keys as spelled here.
    /// SuitSkillAnime.CloseActivate reads columns 0 and 1.
    /// </summary>
    private void GetAllSkillData(JsonData jdSkill,int index)
    {
        int MagicID = int.Parse(jdSkill["MagicID"].ToString());
        int Initiative = int.Parse(jdSkill["Initiative"].ToString());
        int CDTime = int.Parse(jdSkill["CDTime"].ToString());
        int NeedLv = int.Parse(jdSkill["NeedLv"].ToString());
        int HurtLv = int.Parse(jdSkill["HurtLv"].ToString());
        int Spell = int.Parse(jdSkill["Spenll"].ToString());
        int SpellDef = int.Parse(jdSkill["DefSpell"].ToString());

        //-记录技能表信息-//
        SkillParam.data[index, 0] = MagicID;
        SkillParam.data[index, 1] = Initiative;
        SkillParam.data[index, 2] = CDTime;
        SkillParam.data[index, 3] = NeedLv;
        SkillParam.data[index, 4] = HurtLv;
        SkillParam.data[index, 5] = Spell;
        SkillParam.data[index, 6] = SpellDef;
    }


    /// <summary>
    /// Stores the comma-separated list for a job only when it has more than three items and the job
    /// has no entry yet. Example: "a,b,c" is skipped, while "a,b,c,d" is kept as four strings.
    /// </summary>
    private void SkillLoadAF(JsonData jdSkill)
    {
        int job = int.Parse(jdSkill["job"].ToString());
        string laodAF = jdSkill["laodAF"].ToString();
        string[] afs = laodAF.Split(',');
        if (afs.Length > 3)
        {
            if(!SkillParam.skillAdvance.ContainsKey(job))
                SkillParam.skillAdvance.Add(job, afs);
        }
    }

    /// <summary>
    /// Splits on '#' and drops empty pieces. Each piece is parsed as an invariant-culture float and
    /// truncated toward zero. Example: "1.5#20##-2.7" gives [1, 20, -2]; an empty string gives an
    /// empty array.
    /// </summary>
    private int[] MakeSkillParams (JsonData jd)
	{
		string raw = jd.ToString();
		string[] array = raw.Split(new char[]{'#'},StringSplitOptions.RemoveEmptyEntries);
		
		int[] retVal = new int[array.Length];
		for(int i=0;i<array.Length;i++)
		{
			retVal[i] = (int)float.Parse(array[i], System.Globalization.CultureInfo.InvariantCulture);
		}
		
		return retVal;
	}

    /// <summary>
    /// Fills mSkillDesp, then raises the callback even if parsing only logged an error.
    /// </summary>
    private void SetSkillJson(string text)
    {
        MakeSkillDefs(text, null);
        if (loadJsonDone != null)
        {
            loadJsonDone();   
        }
    }
    /// <summary>
    /// Maps a file name to the table selector for MakeOtherSKillData; any name not listed is only
    /// logged.
    /// </summary>
    private void SetOtherSkill( string fileName,string text)
    {
        switch (fileName)
        {
            case "Skilldata.json":
                MakeOtherSKillData(text, 1);
                break;
            case "SuitSkillData.json":
                MakeOtherSKillData(text, 2);
                break;
            case "skillLoadAf.json":
                MakeOtherSKillData(text, 3);
                break;
            default:
                Debug.Log("fileName:"+fileName+"is eorr");
                break;
        }



    }

    /// <summary>
    /// First step of the chain. On an HTTP error it only logs, so nothing is loaded and the
    /// callback is not raised.
    /// </summary>
    IEnumerator DownLoadVer()
    {
        LocalSavePath = Global.APP_Path + "/cache/data/magicdefnew/";
        string url = "http://" + Global.GetBestIP() + "/asset/magicdefnew/" + VerFileName;
		
        WWW www = new WWW(url);
        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error + "\nURL = " + url);
        }
        else
        {
            GetVerUrl(www.text);
        }
    }
    /// <summary>
    /// Downloads e.vda. On failure the cached copy is deleted, so GetLocalVer reports 0 next time;
    /// on success the file is saved and netloaderM is told loading is done.
    /// </summary>
    IEnumerator vdaE()
    {
        string url = "http://" + Global.GetBestIP() + "/asset/magicdefnew/" + vdaEFile;

        WWW www = new WWW(url);
        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error + "\nURL = " + url);
            if (File.Exists(vdaSavePath + vdaEFile))
                File.Delete(vdaSavePath + vdaEFile);
        }
        else
        {
            SaveNetOtherParam(vdaEFile, www.bytes);
            if(netloaderM != null)
                netloaderM.loadok();
        }
    }

    /// <summary>
    /// A server version above the cached one starts separate downloads of e.vda, the three
    /// auxiliary tables and the main JSON, each completing on its own. Otherwise the cache is used:
    /// netloaderM is notified, the tables are parsed, and the main JSON goes last, which raises the
    /// callback. Text that is not an integer shows an alert and loads nothing.
    /// </summary>
    private void GetVerUrl(string msg)
    {
        msg = msg.Trim();

         int netver = 0;
         if (int.TryParse(msg, out netver))
         {
             int localVer = GetLocalVer();
             if (netver > localVer)
             {
                 mono.StartCoroutine(vdaE());
                 // The trimmed text, not the parsed number, is what SaveNetParam later writes as
                 // the local version.
                 byte[] netverbytes = System.Text.Encoding.UTF8.GetBytes(msg);
                 for(int i=0;i<JsonFileNames.Length;i++)
                 {
                     mono.StartCoroutine(GetOtherNetJson(netverbytes,JsonFileNames[i]));
                 }
                 mono.StartCoroutine(GetNetJson(netverbytes));  
             }
             else
             {
                 if(netloaderM != null)
                    netloaderM.loadok();

                 for (int i = 0; i < JsonFileNames.Length; i++)
                 {
                     string text = GetOtherJson(JsonFileNames[i]);
                     SetOtherSkill(JsonFileNames[i], text);
                 }

                 // A missing file yields an empty string, which is still passed to SetSkillJson.
                 string json = GetLocalJson();
                 SetSkillJson(json);
             }
         }
         else
         {
             Global.Alert("服务器异常，请联系管理员！");
         }
    }

    private int GetLocalVer()
    {
        int localver = 0;
        // A version counts only if the main JSON, the other tables and e.vda are cached too. Otherwise
        // it stays 0, so any positive server version forces a download.
        if (File.Exists(LocalSavePath + VerFileName) && File.Exists(LocalSavePath + JsonFileName)
            && JsonFileNames.All(f => File.Exists(LocalSavePath + f)) && File.Exists(vdaSavePath + vdaEFile))
        {
            // A read exception, or text that does not parse, also leaves the result at 0.
            try
            {
                byte[] localverbytes = Global.ReadBytes(LocalSavePath + VerFileName);
                string localverstring = System.Text.Encoding.UTF8.GetString(localverbytes);
                int.TryParse(localverstring, out localver);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }
        return localver;
    }

    private string GetLocalJson()
    {
        string localJson = string.Empty;
        if (File.Exists(LocalSavePath + JsonFileName))
        {
            try
            {
                byte[] localjsonbytes = Global.ReadBytes(LocalSavePath + JsonFileName);
                localJson = System.Text.Encoding.UTF8.GetString(localjsonbytes);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }

        return localJson;
    }
    private string GetOtherJson(string jsonFileName)
    {
        string localJson = string.Empty;
        if (File.Exists(LocalSavePath + jsonFileName))
        {
            try
            {
                byte[] localjsonbytes = File.ReadAllBytes(LocalSavePath + jsonFileName);
                localJson = System.Text.Encoding.UTF8.GetString(localjsonbytes);
            }
            catch (Exception e)
            {
                Debug.Log("GetOtherJson:" + e.Message);
            }
        }

        return localJson;
    }

    /// <summary>
    /// Saves the version and the JSON before parsing, so the version file is only rewritten when
    /// the main JSON itself arrived. A failed download only logs, and the callback is not raised
    /// from here.
    /// </summary>
    private IEnumerator GetNetJson(byte[] netverbytes )
    {
        string url = "http://" + Global.GetBestIP() + "/asset/magicdefnew/" + JsonFileName;
		
        WWW www = new WWW(url);
        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error + "\nURL = " + url);
        }
        else
        {
            SaveNetParam(netverbytes,www.bytes);
            string jsonString = System.Text.Encoding.UTF8.GetString(www.bytes);
            if (!string.IsNullOrEmpty(jsonString))
            {
                SetSkillJson(jsonString);               
            }
            else
            {
                Debug.Log("NetJsonIsNullOrEmpty");
            }        
        }
    }
    private IEnumerator GetOtherNetJson(byte[] netverbytes,string jsonFileName)
    {
        string url = "http://" + Global.GetBestIP() + "/asset/magicdefnew/" + jsonFileName;
		
        WWW www = new WWW(url);
        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error + "\nURL = " + url);
            // The old copy goes, so GetLocalVer does not count the new version as cached.
            if (File.Exists(LocalSavePath + jsonFileName))
                File.Delete(LocalSavePath + jsonFileName);
        }
        else
        {
            SaveNetOtherParam(jsonFileName, www.bytes);
            string jsonString = System.Text.Encoding.UTF8.GetString(www.bytes);
            if (!string.IsNullOrEmpty(jsonString))
            {
                SetOtherSkill(jsonFileName, jsonString);
            }
            else
            {
                Debug.Log("NetJsonIsNullOrEmpty:" + jsonFileName);
            }
        }
    }
    

    /// <summary>
    /// Write errors are only logged.
    /// </summary>
    private void SaveNetParam(byte[] netverbytes ,byte[] netjsonbytes)
    {
        try
        {
            Global.WriteBytes(LocalSavePath + VerFileName, netverbytes);
            Global.WriteBytes(LocalSavePath + JsonFileName, netjsonbytes);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }

    }
    /// <summary>
    /// Sends e.vda to vdaSavePath and every other name to LocalSavePath; write errors are only
    /// logged.
    /// </summary>
    private void SaveNetOtherParam(string fileName, byte[] filebytes) 
    {
        try
        {
            if(fileName.Equals(vdaEFile))
            {
                Global.WriteBytes(vdaSavePath + fileName, filebytes);
            }
            else
            {
                Global.WriteBytes(LocalSavePath + fileName, filebytes);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
}
