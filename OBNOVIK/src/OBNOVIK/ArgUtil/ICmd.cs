namespace OBNOVIK.ArgUtil
{
    /***********************************************************************
     * View 와 BoardPage 의 클릭을 받는 명령 입니다.
     * SetKind 로 종류를 정하고 Run 으로 실행 합니다.
     **********************************************************************/
    public interface ICmd
    {
        void SetKind(int kind);
        void Run();
        void Run(int value);
    }
}
