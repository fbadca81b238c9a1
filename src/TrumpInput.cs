/*
 * Eight on/off card buttons whose combined state answers a puzzle. Each OnTenkeyNN handler flips
 * its own flag and calls KeyPushed. KeyPushed plays a sound, shows or hides the pushes entry at
 * the index parsed from the tapped GameObject's name, and re-checks the pattern. When exactly the
 * second, fifth and sixth buttons are on, PushedKeyCheck fills pushedkey with the eight on/off
 * values and passes it to the TrumpCheck delegate set through Init.
 */
using System.Collections.Generic;
using UnityEngine;
using EscapeSystem;

/// <summary>
/// ボタンマップで使用するクエスチョンを作成
/// クエスチョンはMonoBehaviourを継承しておいて
/// </summary>
public class TrumpInput : MonoBehaviour
{
    /// <summary>
    /// Set by Init. When it is null, a correct pattern still fills pushedkey but no delegate is
    /// called.
    /// </summary>
    public TrumpCheck trumpcheck;

    /// <summary>
    /// One flag per button, false at start; each handler toggles only its own.
    /// </summary>
    private bool flg00;
    private bool flg01;
    private bool flg02;
    private bool flg03;
    private bool flg04;
    private bool flg05;
    private bool flg06;
    private bool flg07;

    /// <summary>
    /// Indexed by button number, so it needs eight entries in button order.
    /// </summary>
    [SerializeField]
    private List<GameObject> pushes = new List<GameObject>();
    [SerializeField]
    private List<Collider2D> cols = new List<Collider2D>();
    private List<int> pushedkey = new List<int>();

    public void Init(TrumpCheck check)
    {
        trumpcheck = check;
    }

    /// <summary>
    /// 1つ目のボタン
    /// オンオフにできるように
    /// </summary>
    /// <param name="obj"></param>
    public void OnTenkey00(GameObject obj)
    {
        // The flag decides the state and the object's name decides which pushes entry shows it, so
        // the button named "0" must call OnTenkey00.
        this.flg00 = !this.flg00;
        KeyPushed(obj.name, this.flg00);
    }

    /// <summary>
    /// 2つ目のボタン
    /// </summary>
    /// <param name="obj"></param>
    public void OnTenkey01(GameObject obj)
    {
        this.flg01 = !this.flg01;
        KeyPushed(obj.name, this.flg01);
    }

    /// <summary>
    /// 3つめのボタン
    /// </summary>
    /// <param name="obj"></param>
    public void OnTenkey02(GameObject obj)
    {
        this.flg02 = !this.flg02;
        KeyPushed(obj.name, this.flg02);
    }

    /// <summary>
    /// 4つめのボタン
    /// </summary>
    /// <param name="obj"></param>
    public void OnTenkey03(GameObject obj)
    {
        this.flg03 = !this.flg03;
        KeyPushed(obj.name, this.flg03);
    }

    /// <summary>
    /// 5つめのボタン
    /// </summary>
    /// <param name="obj"></param>
    public void OnTenkey04(GameObject obj)
    {
        this.flg04 = !this.flg04;
        KeyPushed(obj.name, this.flg04);
    }

    /// <summary>
    /// 6つめのボタン
    /// </summary>
    /// <param name="obj"></param>
    public void OnTenkey05(GameObject obj)
    {
        this.flg05 = !this.flg05;
        KeyPushed(obj.name, this.flg05);
    }

    /// <summary>
    /// 7つめのボタン
    /// </summary>
    /// <param name="obj"></param>
    public void OnTenkey06(GameObject obj)
    {
        this.flg06 = !this.flg06;
        KeyPushed(obj.name, this.flg06);
    }

    /// <summary>
    /// 8つめのボタン
    /// </summary>
    /// <param name="obj"></param>
    public void OnTenkey07(GameObject obj)
    {
        this.flg07 = !this.flg07;
        KeyPushed(obj.name, this.flg07);
    }

    /// <summary>
    /// アクティブのオンオフ
    /// クリック音
    /// </summary>
    /// <param name="objname"></param>
    /// <param name="flg"></param>
    private void KeyPushed(string objname, bool flg)
    {
        AudioController.Play("Trunp");
        int parse = -1;
        int.TryParse(objname, out parse);

        if (parse == -1)
        {
            return;
        }

        pushes[parse].SetActive(flg);
        PushedKeyCheck();
    }

    /// <summary>
    /// 2,5,6つめだけ出てるようにする
    /// </summary>
    private void PushedKeyCheck()
    {
        // For example, buttons 1, 4 and 5 (zero-based) on and the rest off gives
        // [0,1,0,0,1,1,0,0]. Any other combination, including an extra button on, sends nothing.
        if (!flg00 && flg01 && !flg02 && !flg03 && flg04 && flg05 && !flg06 && !flg07)
        {
            // Values are appended to whatever pushedkey already holds; PushedKeyClear is the only
            // method here that empties it.
            pushedkey.Add(0);
            pushedkey.Add(1);
            pushedkey.Add(0);
            pushedkey.Add(0);
            pushedkey.Add(1);
            pushedkey.Add(1);
            pushedkey.Add(0);
            pushedkey.Add(0);

            // デリゲートを押したリストを渡して実行する
            if (trumpcheck != null)
            {
                trumpcheck(this.pushedkey);
            }
        }
    }

    /// <summary>
    /// エラー入力時にリストをきれいにしたいから作る
    /// </summary>
    public void PushedKeyClear()
    {
        this.pushedkey.Clear();
    }
}
