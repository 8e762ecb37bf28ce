public class ObserverTouch {
    public int fingerId;

    public ObserverTouch(int fingerId) {
        this.fingerId = fingerId;
    }
}
