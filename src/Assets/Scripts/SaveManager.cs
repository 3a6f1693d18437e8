/*
 * Saves and loads game progress as flat binary files under Application.persistentDataPath.
 * InitialSavedata is written once, at Start, when it is missing. MainSavedata is rewritten by
 * MainDataSave, or by ClearDataSave, which stores a fixed clear state. Both writers emit the
 * fields in one fixed order, InLoadFile reads them back into the private DM object, and LoadData
 * then passes DM to the DataManager component's LoadMainData. A field added on one side must be
 * added at the same position in both writers and in the reader.
 */
using System.IO;
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    /// <summary>
    /// Staging object filled by InLoadFile; the live values sit on the DataManager component of
    /// this GameObject.
    /// </summary>
    DataManager DM = new DataManager();

    void Start()
    {
        InitialSave();
    }

    void Update()
    {

    }



    /*セーブ処理プログラム*/
    public bool InitialSave()
    {
        //ファイルの存在チェック
        if (File.Exists(Path.Combine(Application.persistentDataPath, "InitialSavedata")))
        {
            // An existing file is kept and false is returned, so the initial snapshot is captured
            // only the first time.
            Debug.Log(Path.Combine(Application.persistentDataPath, "InitialSavedata") + " exists.");
            return false;
        }
        else
        {
            return ToSaveMainData(Path.Combine(Application.persistentDataPath, "InitialSavedata"));
        }
    }
    /***メインセーブ処理***/
    //データ保管部保存命令
    public bool MainDataSave()
    {
        return ToSaveMainData(Path.Combine(Application.persistentDataPath, "MainSavedata"));
    }
    //クリア保存使用メソッド
    public bool ClearDataSave()
    {
        return SaveClearData(Path.Combine(Application.persistentDataPath, "MainSavedata"));
    }
    //中身の制御
    private bool ToSaveMainData(string filename)
    {
       return  SaveMainData(filename);
    }
    /*filenameを元に、セーブデータをファイナルパスに保存するメソッド*/
    //MainSaveData用
    private bool SaveMainData(string filename)
    {
        // FileMode.Create truncates an existing file, so each save replaces the previous one.
        // Layout: BacteriaNum, ExperiencePoint, NowDestinationPointIndex, Rotation as int, then
        // BacteriaA to D each as a count plus ints, RemainDetinationPoints the same way,
        // StoryState as int, Encounted as a count plus bools, then BattleNum, MediSuccesNum,
        // AttackNum and ClearFlag.
        FileStream fs = new FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write);
        BinaryWriter bw = new BinaryWriter(fs);


        bw.Write(GetComponent<DataManager>().BacteriaNum);
        bw.Write(GetComponent<DataManager>().ExperiencePoint);
        bw.Write(GetComponent<DataManager>().NowDestinationPointIndex);
        bw.Write((int)GetComponent<DataManager>().Rotation);
        bw.Write(GetComponent<DataManager>().BacteriaA.Count);
        for (int i = 0; i < GetComponent<DataManager>().BacteriaA.Count; i++)
        {
            bw.Write(GetComponent<DataManager>().BacteriaA[i]);
        }
        bw.Write(GetComponent<DataManager>().BacteriaB.Count);
        for (int i = 0; i < GetComponent<DataManager>().BacteriaB.Count; i++)
        {
            bw.Write(GetComponent<DataManager>().BacteriaB[i]);
        }
        bw.Write(GetComponent<DataManager>().BacteriaC.Count);
        for (int i = 0; i < GetComponent<DataManager>().BacteriaC.Count; i++)
        {
            bw.Write(GetComponent<DataManager>().BacteriaC[i]);
        }
        bw.Write(GetComponent<DataManager>().BacteriaD.Count);
        for (int i = 0; i < GetComponent<DataManager>().BacteriaD.Count; i++)
        {
            bw.Write(GetComponent<DataManager>().BacteriaD[i]);
        }
        bw.Write(GetComponent<DataManager>().RemainDetinationPoints.Count);
        for (int i = 0; i < GetComponent<DataManager>().RemainDetinationPoints.Count; i++)
        {
            bw.Write(GetComponent<DataManager>().RemainDetinationPoints[i]);
        }
        bw.Write((int)GetComponent<GameManager>().StoryState);
        bw.Write(GetComponent<DataManager>().Encounted.Count);
        for (int i = 0; i < GetComponent<DataManager>().Encounted.Count; i++)
        {
            bw.Write(GetComponent<DataManager>().Encounted[i]);
        }
        bw.Write(GetComponent<DataManager>().BattleNum);
        bw.Write(GetComponent<DataManager>().MediSuccesNum);
        bw.Write(GetComponent<DataManager>().AttackNum);
        bw.Write(GetComponent<DataManager>().ClearFlag);
        fs.Close();
        // Success only means the file exists after closing; the content is not read back.
        if (!File.Exists(filename))
        {
            return false;
        }
        return true;

    }

    //クリアデータ渡し用
    private bool SaveClearData(string filename)
    {
        FileStream fs = new FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write);
        BinaryWriter bw = new BinaryWriter(fs);

        bw.Write(GetComponent<DataManager>().BacteriaNum);
        bw.Write(GetComponent<DataManager>().ExperiencePoint);
        // The layout matches SaveMainData, but the destination index and rotation are written as
        // fixed numbers instead of the current values.
        bw.Write(54);
        bw.Write(90);
        bw.Write(GetComponent<DataManager>().BacteriaA.Count);
        for (int i = 0; i < GetComponent<DataManager>().BacteriaA.Count; i++)
        {
            bw.Write(GetComponent<DataManager>().BacteriaA[i]);
        }
        bw.Write(GetComponent<DataManager>().BacteriaB.Count);
        for (int i = 0; i < GetComponent<DataManager>().BacteriaB.Count; i++)
        {
            bw.Write(GetComponent<DataManager>().BacteriaB[i]);
        }
        bw.Write(GetComponent<DataManager>().BacteriaC.Count);
        for (int i = 0; i < GetComponent<DataManager>().BacteriaC.Count; i++)
        {
            bw.Write(GetComponent<DataManager>().BacteriaC[i]);
        }
        bw.Write(GetComponent<DataManager>().BacteriaD.Count);
        for (int i = 0; i < GetComponent<DataManager>().BacteriaD.Count; i++)
        {
            bw.Write(GetComponent<DataManager>().BacteriaD[i]);
        }
        // A remaining-points list of count 1 holding a single fixed value, followed by a fixed
        // story state in place of the current one.
        bw.Write(1);
        bw.Write(54);
        bw.Write((int)STORYSTATE.ToKihara4);

        bw.Write(GetComponent<DataManager>().Encounted.Count);
        for (int i = 0; i < GetComponent<DataManager>().Encounted.Count; i++)
        {
            bw.Write(GetComponent<DataManager>().Encounted[i]);
        }
        bw.Write(GetComponent<DataManager>().BattleNum);
        bw.Write(GetComponent<DataManager>().MediSuccesNum);
        bw.Write(GetComponent<DataManager>().AttackNum);
        // ClearFlag is always written as true here.
        bw.Write(true);
        fs.Close();
        if (!File.Exists(filename))
        {
            return false;
        }
        return true;
    }


    /*ロード処理プログラム*/
    /***最終保存を読む***/
    public bool LoadMainReStart()
    {
        Debug.Log(" not exists.");
        return LoadData(Path.Combine(Application.persistentDataPath, "MainSavedata"));
    }
    /***初期に戻す***/
    public bool LoadMainIni()
    {
        Debug.Log(45546465);
        return LoadData(Path.Combine(Application.persistentDataPath, "InitialSavedata"));
    }

    //ロードメソッド
    public bool LoadData(string filename)
    {
        // A missing file returns false without touching DM or the game state.
        if (!File.Exists(filename))
        {
            Debug.Log(filename + " not exists.");
            return false;
        }

        /***Load対象を解析して、ファイル状態に持ってくる***/
        try
        {
            InLoadFile(filename);
        }
        catch (IOException)
        {
            // A truncated file throws EndOfStreamException, which is a subclass of IOException, so
            // it also ends here with false. Other exception types are not caught.
            return false;
        }

        /***ロードしたデータをゲームに反映***/
        /***渡されたdmを使用して、ゲームの状態を反映っ***/
        return GetComponent<DataManager>().LoadMainData(DM);
    }

    //中身を解析して持ってくる
    private void InLoadFile(string filename)
    {
        using FileStream fs = new FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        BinaryReader br = new BinaryReader(fs);
        //最初にシークを行うこと。バインドのインスタンスがうまく取れない場合がある。
        fs.Seek(0, SeekOrigin.Begin);
        //ここで読み込む
        DM.BacteriaNum = br.ReadInt32();
        // ExperiencePoint is read as 64 bits, so the writer must emit an 8-byte value for the
        // fields after it to line up.
        DM.ExperiencePoint = br.ReadInt64();
        DM.NowDestinationPointIndex = br.ReadInt32();
        DM.Rotation = br.ReadInt32();

       
        int num = br.ReadInt32();
        // Each list is cleared before reading, so a repeated load does not append to earlier data.
        DM.BacteriaA.Clear();
        for (int i = 0; i < num; i++)
        {
            DM.BacteriaA.Add(br.ReadInt32());
        }
        Debug.Log(num);
        num = br.ReadInt32();
        DM.BacteriaB.Clear();
        for (int i = 0; i < num; i++)
        {
            DM.BacteriaB.Add(br.ReadInt32());
        }
        num = br.ReadInt32();
        DM.BacteriaC.Clear();
        for (int i = 0; i < num; i++)
        {
            DM.BacteriaC.Add(br.ReadInt32());
        }
        num = br.ReadInt32();
        DM.BacteriaD.Clear();
        for (int i = 0; i < num; i++)
        {
            DM.BacteriaD.Add(br.ReadInt32());
        }
        
        num = br.ReadInt32();
        DM.RemainDetinationPoints.Clear();
        for (int i = 0; i < num; i++)
        {
            DM.RemainDetinationPoints.Add(br.ReadInt32());
        }
        // The story state is stored as the enum's int value, so reordering STORYSTATE members
        // changes the meaning of existing saves.
        DM.StoryState = (STORYSTATE)br.ReadInt32();
        num = br.ReadInt32();
        DM.Encounted.Clear();
        for (int i = 0; i < num; i++)
        {
            // Encounted entries are single bytes read as bools, unlike the int lists above.
            DM.Encounted.Add(br.ReadBoolean());
        }
        DM.BattleNum = br.ReadInt32();
        DM.MediSuccesNum = br.ReadInt32();
        DM.AttackNum = br.ReadInt32();
        DM.ClearFlag = br.ReadBoolean();
        fs.Close();
    }
}
