// 各ステージの問題クラスの目印
public interface IRoom01Extention
{
}

public interface IRoom02Extention
{
}

public interface IRoom03Extention
{
}

public interface IRoom04Extention
{
}

/// <summary>
/// Declares no members, so a class that implements it gains only the type.
/// </summary>
public interface IRoom05Extention
{
}
