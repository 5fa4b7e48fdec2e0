namespace Common.ICtrls
{
	
}
