using System;
using System.Threading.Tasks;
using ZentaRo.Model.Common;

namespace CpsHelper.Abstract;

/// <summary>
/// 写频协议接口
/// </summary>
public interface ICps
{
    /// <summary>
    /// 读取上下文（在构造函数中构造Context对象）
    /// </summary>
    /// <param name="com"></param>
    /// <returns></returns>
    public Task Read(string com);

    /// <summary>
    /// 写入
    /// </summary>
    /// <param name="com"></param>
    /// <returns></returns>
    public Task Write(string com);

    /// <summary>
    /// 握手
    /// </summary>
    /// <returns></returns>
    public Task<ReturnResult> Handshake(string com, string pwd);

    /// <summary>
    /// 打开串口
    /// </summary>
    public bool OpenPort(string port);

    /// <summary>
    /// 关闭串口
    /// </summary>
    public void ClosePort();

    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public bool Save(string filePath);

    /// <summary>
    /// 打开读取文件
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public Task<bool> Open(string filePath);

    /// <summary>
    /// 生成byte文件
    /// </summary>
    /// <returns></returns>
    public bool GenerateBinFile(string filePath);

    /// <summary>
    /// 读取数据库文件
    /// </summary>
    /// <returns></returns>
    public bool ReadJsonFile(string filePath);

    /// <summary>
    /// 传输命令
    /// </summary>
    /// <returns></returns>
    public void InitSerialOperationStream();

    /// <summary>
    /// 更新进度
    /// </summary>
    /// <returns></returns>
    public Func<string, int, int, Task> UpdateProgress { get; set; }

    /// <summary>
    /// 准备下载固件
    /// </summary>
    public void InitSerialDownloadStream() { }

    /// <summary>
    /// 下载固件
    /// </summary>
    public void DownFirmware(string com, string filePath, Func<int, Task> DownloadProgress) { }

    /// <summary>
    /// SYVENEX3准备下固件
    /// </summary>
    public void InitSerialFirmwareStream(int BaudRate = 115200) { }

    /// <summary>
    /// 获取Ymodem传输STX（0x01：Y-128K，0x02：Y-1K）
    /// </summary>
    /// <returns></returns>
    public byte GetYmodemSTX() => 0x01;
    /// <summary>
    /// 获取Ymodem传输数据大小，用于格式化文件
    /// </summary>
    /// <returns></returns>
    public int GetYmodemDataSize() => 128;

    /// <summary>
    /// 获取下固件时波特率
    /// </summary>
    /// <returns></returns>
    public int GetBaudRate() => 115200;

    /// <summary>
    /// 进入下载模式
    /// </summary>
    public void GotoDownload(string com, Func<Task> readyToUpdate, Func<string, Task> deviceFeedback) { }

    /// <summary>
    /// 传输数据（文本）
    /// </summary>
    public void SendData(string text) { }

    /// <summary>
    /// 传输数据（Byte）
    /// </summary>
    public void SendByteData(byte[] buffers) { }

    /// <summary>
    /// 初始化出厂数据
    /// </summary>
    public void InitFactoryDataByNewCps() { }

    /// <summary>
    /// 写Byte类（字节码、产测码）
    /// </summary>
    /// <param name="com"></param>
    /// <param name="filePath"></param>
    /// <param name="stepCode"></param>
    public Task WriteBytebaseData(string com, string filePath, int stepCode) => Task.CompletedTask;

    /// <summary>
    /// 写开机图
    /// </summary>
    /// <param name="com"></param>
    /// <param name="type"></param>
    /// <param name="buffers"></param>
    public async Task WritePowerOnImage(string com, int type, byte[] buffers) { }

    /// <summary>
    /// 读开机图
    /// </summary>
    /// <param name="com"></param>
    /// <param name="type"></param>
    public async Task<byte[]> ReadPowerOnImage(string com, int type) => null;

    /// <summary>
    /// 固件初始化握手
    /// </summary>
    public Task<bool> DownFirawareHandshake(string com, string pwd) => Task.FromResult(false);

    /// <summary>
    /// 根据型号输出要保存的名字
    /// </summary>
    /// <param name="spec">要导出的抽象型号</param>
    /// <returns></returns>
    public string GetSpecName(string spec) => spec;

    /// <summary>
    /// 识频时可能要读固定长度的数据
    /// </summary>
    /// <returns></returns>
    public Task ReadDataByTypeNum(string Com, int ItemType) => Task.CompletedTask;

    /// <summary>
    /// 读取信息时需要用到基础信息
    /// </summary>
    /// <returns></returns>
    public Task<byte[]> GetRadioVerBytes(string com) => Task.FromResult<byte[]>(null);

    /// <summary>
    /// 写的时候可能要将模型转部分数据类型（主要是联系人类型）
    /// </summary>
    /// <returns></returns>
    public void WriteDataByTypeNum(string Com) { }

    /// <summary>
    /// 写的时候可能要读固定长度的数据（主要是部分设备需要整包写）
    /// </summary>
    /// <returns></returns>
    public Task WriteDataByTypeNum(string Com, byte[] bytes) => Task.CompletedTask;

}
