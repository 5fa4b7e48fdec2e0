namespace Common.ICtrls
{
}
