/* Stand-in for son32.dll, CED's native library of SON files that 066's SONApi calls (it can't be had here). For Mono
   on Linux: built by build/CedSonFileFormat with gcc into libson32.so beside the plugin, which maps son32.dll to it
   (BraneRix.DataEngine.CedSonFileFormat.dll.config). It opens no file: only the calls 066 makes before it stops are
   here. SONOpenOldFile answers with a negative handle (an error, as SONApi's callers read it), so SonFile refuses the
   file with its own FileLoadException and calls nothing else. */

short SONOpenOldFile(const char *name, int mode)
{
    (void) name;
    (void) mode;
    return -1;
}

short SONCloseFile(short fh)
{
    (void) fh;
    return 0;
}
