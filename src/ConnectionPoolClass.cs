using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

using ZenmeMex.Common.Business;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
  public class ConnectionPoolClass
  {
    private IntPtr FConnPoolDLLHandle;

    //methods like a prototype in c++
    //they indicate the arguements that the method passed has to have
    private delegate void TSetLogDest(int aFileNumber);
    private delegate int TExecute(int aFileNumber);
    private delegate void TSetMainHandle(IntPtr aHandle);


    //pointer that stores the address of the method that we assign to it 
    private TSetLogDest SetLogDest;
    private TExecute ConnPoolExecute;
    private TSetMainHandle SetMainHandle;


    private void LoadDLL()
    {
      //LoadLibrary loads the dll and gets a handle to it
      //GetModuleHandle would get a handle to a dll that was already loaded
      FConnPoolDLLHandle = TWin32API.LoadLibrary(".\\ConnPoolLib.dll");

      // A zero handle means the load failed, and the delegates stay null, so a later call through
      // them throws.
      if (FConnPoolDLLHandle.ToInt64() > 0)
      {
        //get the address of the methods
        IntPtr SetLogDestMethodAddress = TWin32API.GetProcAddress(FConnPoolDLLHandle, "SetLogDest");

        //assigning the method address to tha delegate
        SetLogDest = (TSetLogDest)Marshal.GetDelegateForFunctionPointer(SetLogDestMethodAddress, typeof(TSetLogDest));

        //same 2 steps as above to point to the Execute  methods
        IntPtr ExecuteMethodAddress = TWin32API.GetProcAddress(FConnPoolDLLHandle, "Execute");
        // The delegate signatures must match the exported functions exactly, or the call corrupts
        // the stack.
        ConnPoolExecute = (TExecute)Marshal.GetDelegateForFunctionPointer(ExecuteMethodAddress, typeof(TExecute));

        IntPtr SetMainHandleMethodAddress = TWin32API.GetProcAddress(FConnPoolDLLHandle, "SetMainHandle");
        SetMainHandle = (TSetMainHandle)Marshal.GetDelegateForFunctionPointer(SetMainHandleMethodAddress, typeof(TSetMainHandle));

      }
    }


    /// <summary>
    /// SetMainHandle is not cleared here; it is only assigned when the library loads.
    /// </summary>
    public ConnectionPoolClass()
    {
      FConnPoolDLLHandle = IntPtr.Zero;
      SetLogDest = null;
      ConnPoolExecute = null;
    }


    //this sets the FileName and FileNumber, returns false if there's an error   
    private bool GetUniqueTempFilename(ref string aFilename, ref int aFileNumber)
    {
      // return the full path and filename of a randomly-named, zero-length temp file.
      // Files starting with "tmp" due to that delphi didn't like temp filename that stared with a number
      //                          like "123.tmp" or "456dfgh.tmp", after the prefix we always will have the number
      //and all files have an "x" number that i extract with Filestem

      aFilename = Path.GetTempFileName();
      // Assumes the temp name starts with a three-character "tmp" prefix; the number that follows
      // is what identifies the file to the library.
      string FileStem = Path.GetFileName(aFilename).Remove(0, 3);//remove the tmp prefix
      int LastIndex = FileStem.LastIndexOf('.');
      if (LastIndex > -1)
      {
        FileStem = FileStem.Remove(LastIndex);
      }
      // The stem is read as hex because the reply file name is rebuilt with ToString("x"); a stem
      // that is not valid hex, or too long for an int, makes this return false and Execute gives
      // an empty string.
      return Int32.TryParse(FileStem, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out aFileNumber);
    }

    //some initialization for the connection pool library
    private void SetHandle(IntPtr aHandle)
    {
      if (FConnPoolDLLHandle == IntPtr.Zero)
      {
        LoadDLL();
      }
      // Loads the library on first use so the handle can be set before or after any Execute call.
      SetMainHandle(aHandle);
    }

    public IntPtr MainHandle { set { SetHandle(value); } }

    public string Execute(string aXml)
    {
      //create and get the unique temp file name
      int FileNumber = 0;
      string Filename = string.Empty;
      // Execute loads the library lazily too, so either entry point may come first.
      if (FConnPoolDLLHandle == IntPtr.Zero)
      {
        LoadDLL();
      }
      if (GetUniqueTempFilename(ref Filename, ref FileNumber) == true)
      {
        File.WriteAllText(Filename, aXml);
        // The library receives only the number and is expected to read the request from the
        // matching temp file; its return value is the number of the reply file, not a status code.
        FileNumber = ConnPoolExecute(FileNumber);
        //a positive int means ok
        if (FileNumber > 0)
        {
          //a number has to be transformed into a hex string
          Filename = Path.GetTempPath() + "tmp" + FileNumber.ToString("x") + ".tmp";
          //read the contents from the lib dll
          string temp = File.ReadAllText(Filename);
          // Only the reply file is removed here; the library deletes the request file once it has
          // read it.
          File.Delete(Filename);
          return temp;
        }
        else return string.Empty;
      }
      else return string.Empty;
    }
  }
}
