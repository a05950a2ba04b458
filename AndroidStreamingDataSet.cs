/*
 * Only holds data: a moved flag, three video file names to extract and a version string.
 */
using UnityEngine;
using System.Collections.Generic;

public class AndroidStreamingDataSet : MonoBehaviour
{
    internal bool dataSetMoved;
    internal List<string> filesToExtract = new List<string>() { "pagina_2_video.mp4", "pagina_30_video.mp4", "pagina_56_video.mp4" };
    internal string appversion = "0";

}
