/* Stand-in for the Windows Mobile shell library aygshell.dll: SHGetUIMetrics answers the
   system font size of a plain device (9 points, 12 pixels). */
int SHGetUIMetrics(int metric, int *result, int size, int required)
{
    *result = metric == 2 ? 12 : 9;
    return 0;
}
