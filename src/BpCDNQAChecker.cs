/*
 * Reads an optional config text file from the app's persistent data folder, returning its whole
 * text, or null with a false flag when absent.
 */
using System.IO;
using BpJsonUnity;
using UnityEngine;


public class BpCDNQAChecker
{
    public BpCDNQAChecker(){}

    public static string CheckCDNConfigDataFromFile(out bool bFileExists)
    {
        string sFilePath = string.Format("{0}/BpQACDNConfig.dat", Application.persistentDataPath);
        if( File.Exists(sFilePath) )
        {
            bFileExists = true;
            string sConfigData = File.ReadAllText(sFilePath);
            return sConfigData;
        }
        
        // An out parameter must be set on every path, including this missing-file one.
        bFileExists = false;
        return null;
    }
}
