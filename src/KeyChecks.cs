/*
 * Delegate types for the puzzle answer checks. All but CakeCheck share one signature, but they are
 * distinct types: one method group fits any of them, while a variable of one type cannot be
 * assigned to another. Nothing is returned, so each handler must act on the result itself.
 */
using System.Collections.Generic;

// 各入力パズルの答え合わせ (押されたキーの並び)
public delegate void ArtCheck(List<int> pushedkey);
public delegate void BlackBoxCheck(List<int> pushedkey);
public delegate void BoxBCheck(List<int> pushedkey);
public delegate void ButtonCheck(List<int> pushedkey);
public delegate void ClockCheck(List<int> pushedkey);
public delegate void CurtainBoxCheck(List<int> pushedkey);
public delegate void DrawerCheck(List<int> pushedkey);
public delegate void FramingoCheck(List<int> pushedkey);
public delegate void KeyCheck(List<int> pushedkey);
public delegate void PlateCheck(List<int> pushedkey);
public delegate void RabbitCheck(List<int> pushedkey);
public delegate void Room04ClockCheck(List<int> pushedkey);
public delegate void TenkeyBoxCheck(List<int> pushedkey);
public delegate void TenkeyCheck(List<int> pushedkey);
public delegate void TrumpCheck(List<int> pushedkey);
// ケーキの並びが正しいか
public delegate void CakeCheck(bool okflg);
